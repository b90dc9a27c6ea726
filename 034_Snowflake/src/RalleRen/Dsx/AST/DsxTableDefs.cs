/*
 * Defines a table-definitions node, a top-level Dsx element made of a begin keyword, a
 * table-definitions keyword, a sequence of records and two closing keywords. The internal
 * constructors check that none of the five members is null and then chain to protected
 * constructors that only store them; error constructors leave the members unset. The same
 * positional order drives GetSlot, the serializer's write and read, and Replace. New nodes come
 * from DsxEmit through Copy, Replace or the Builder, and the record sequence is the only child
 * those paths can change.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST
{
    public class DsxTableDefs : DsxTopLevelElement
    {
        #region Members
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsTableDefs;
        /// <summary>
        /// This is the only member that Copy or the Builder can replace; the keywords are taken
        /// from the source node.
        /// </summary>
        public readonly Sequence<DsxRecord> Records;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsTableDefsEnd;
        #endregion

        public const string NodeName = "TableDefs";

        #region Constructors

        /// <summary>
        /// MemberValidation is evaluated as part of the arguments to this(...), so a null member
        /// throws ArgumentNullException before construction continues. Its true result means begin
        /// passes through unchanged. The final 0 routes to the unvalidated protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsxTableDefs(
            DsxKeyword begin,
            DsxKeyword dsTableDefs,
            Sequence<DsxRecord> records,
            DsxKeyword end,
            DsxKeyword dsTableDefsEnd) : this(
            MemberValidation(
                begin,
                dsTableDefs,
                records,
                end,
                dsTableDefsEnd) ? begin : null,
            dsTableDefs,
            records,
            end,
            dsTableDefsEnd,
            0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            DsxKeyword begin,
            DsxKeyword dsTableDefs,
            Sequence<DsxRecord> records,
            DsxKeyword end,
            DsxKeyword dsTableDefsEnd)
        {
            // Members are checked in declaration order and only the first null is reported. For
            // example, a null records together with a null end yields "Records".
            string paramName =
                begin == null ? "Begin" :
                dsTableDefs == null ? "DsTableDefs" :
                records == null ? "Records" :
                end == null ? "End" :
                dsTableDefsEnd == null ? "DsTableDefsEnd" : null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "DsxTableDefs must not contain null members.");
            }
            return true;
        } 

        /// <summary>
        /// Stores the members as given, without validation. __filler only separates this signature
        /// from the validating constructor, and the deserializer relies on this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTableDefs(
            DsxKeyword begin,
            DsxKeyword dsTableDefs,
            Sequence<DsxRecord> records,
            DsxKeyword end,
            DsxKeyword dsTableDefsEnd,
            int __filler) : base(0)
        {
            this.Begin = begin;
            this.DsTableDefs = dsTableDefs;
            this.Records = records;
            this.End = end;
            this.DsTableDefsEnd = dsTableDefsEnd;
        }

        /// <summary>
        /// Validates like the plain constructor, then records the source location through the
        /// protected overload, which marks the node as not being an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsxTableDefs(
            DsxKeyword begin,
            DsxKeyword dsTableDefs,
            Sequence<DsxRecord> records,
            DsxKeyword end,
            DsxKeyword dsTableDefsEnd,
            ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(
                begin,
                dsTableDefs,
                records,
                end,
                dsTableDefsEnd) ? begin : null,
            dsTableDefs,
            records,
            end,
            dsTableDefsEnd)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTableDefs(
            ref LocationInfo locationInfo,
            DsxKeyword begin,
            DsxKeyword dsTableDefs,
            Sequence<DsxRecord> records,
            DsxKeyword end,
            DsxKeyword dsTableDefsEnd) : base(
            ref locationInfo,
            isError: false)
        {
            this.Begin = begin;
            this.DsTableDefs = dsTableDefs;
            this.Records = records;
            this.End = end;
            this.DsTableDefsEnd = dsTableDefsEnd;
        }

        /// <summary>
        /// Lets subclasses set location and error state without assigning any member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTableDefs(
            ref LocationInfo locationInfo,
            bool isError) : base(
            ref locationInfo,
            isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms, with the member fields left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsxTableDefs(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with isError: true, as returned by
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsxTableDefs(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTableDefs(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Attributes

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.TableDefs;

        #endregion

        #region Overrides

        /// <summary>
        /// Slots 0 to 4 map to the members in declaration order. Slot 2 is filled by the record
        /// sequence itself, and any index outside 0 to 4 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Begin);
                case 1:
                    return slot.Fill(DsTableDefs);
                case 2:
                    return Records.Fill(ref slot);
                case 3:
                    return slot.Fill(End);
                case 4:
                    return slot.Fill(DsTableDefsEnd);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #endregion

        #region Factory

        /// <summary>
        /// The factory is built on first access and then reused from the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DsxTableDefs, DsxTableDefs.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsxTableDefs, DsxTableDefs.Builder>
        {
            protected override DsxTableDefs CreateErrorNode(ref LocationInfo location)
            {
                return new DsxTableDefs(ref location);
            }

            protected override DsxTableDefs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DsxTableDefs(text);
            }

            public override DsxTableDefs.Builder CreateBuilder(DsxTableDefs node)
            {
                return new DsxTableDefs.Builder(node);
            }
        }
        #endregion

        #region AST Methods

        /// <summary>
        /// Passing null, the default, keeps the current records. A non-null sequence replaces them
        /// while all four keywords are reused. The new node is handed to TrackCopy with the
        /// optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DsxTableDefs Copy(
            Sequence<DsxRecord> records = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DsxEmit.Instance.CreateTableDefs(
                Begin,
                DsTableDefs,
                (records == null ? this.Records : records),
                End,
                DsTableDefsEnd);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exposed as the serializer Key so that stored DsxTableDefs data is routed to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723401698222;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DsxTableDefs>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order, and CreateObject must read them back in exactly
            /// this sequence.
            /// </summary>
            protected override void WriteChildren(DsxTableDefs node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                ctx.Write(node.DsTableDefs);
                node.Records.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsTableDefsEnd);
            }

            /// <summary>
            /// Reconstructs the node through the filler constructor, so a null read from the stream
            /// is not rejected here. A value of the wrong node type fails at the explicit cast.
            /// </summary>
            protected override DsxTableDefs CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DsxTableDefs(
                    (DsxKeyword)ctx.Read(),
                    (DsxKeyword)ctx.Read(),
                    Sequence<DsxRecord>.Read(ctx),
                    (DsxKeyword)ctx.Read(),
                    (DsxKeyword)ctx.Read(),
                    0);
            }
        }

        #endregion

        /// <summary>
        /// Produces a new node in which every child, including the record sequence, has been passed
        /// through the replacer context.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return DsxEmit.Instance.CreateTableDefs(
                ctx.Apply<DsxKeyword>(Begin),
                ctx.Apply<DsxKeyword>(DsTableDefs),
                ctx.Apply<DsxRecord>(Records),
                ctx.Apply<DsxKeyword>(End),
                ctx.Apply<DsxKeyword>(DsTableDefsEnd));
        }
        #region Builder

        /// <summary>
        /// Only the records are editable, either by assigning Records or by editing through
        /// RecordsBuilder. The keywords come from the origin node, or from DsxEmit when there is no
        /// origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DsxTableDefs>
        {
            Sequence<DsxRecord> records;
            SequenceBuilder<DsxRecord> recordsBuilder;

            public Builder(DsxTableDefs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.records = origin.Records;
                }
            }

            public override int TypeId => DsxConstants.TableDefs;

            public SequenceBuilder<DsxRecord> RecordsBuilder
            {
                // Built lazily from the current records. Once created, its result overrides the
                // records field when the node is built.
                get { return recordsBuilder ?? (recordsBuilder = CreateSequenceBuilder<DsxRecord>(records)); }
            }

            public Sequence<DsxRecord> Records
            {
                get
                {
                    return records;
                }
                set
                {
                    records = value;
                    SetModified();
                    // Clearing the cached sequence builder ensures the newly assigned records are
                    // what BuildImpl uses.
                    recordsBuilder = null;
                }
            }

            /// <summary>
            /// When editing an existing node, BuildImpl calls Origin.Copy with the edited records
            /// and CopyTrackerToken. Otherwise DsxEmit.TableDefs creates the node with the
            /// collected Comments, and any ArgumentNullException it throws is converted through
            /// GetMissingMemberException.
            /// </summary>
            protected override DsxTableDefs BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                    (recordsBuilder?.Build() ?? records),
                    CopyTrackerToken);
                else
                    try
                    {
                        return DsxEmit.Instance.TableDefs(
                    (recordsBuilder?.Build() ?? records),
                        Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
            }
        }
        #endregion
    }
}
