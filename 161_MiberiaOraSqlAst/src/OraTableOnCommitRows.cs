/*
 * Models the Oracle clause ON COMMIT { DELETE | PRESERVE } ROWS as an immutable node that holds
 * its four keywords in grammar order. The internal constructors check every member and then chain
 * to protected constructors that only assign fields, while the serializer and the error paths call
 * protected constructors that skip the check. GetSlot and SlotCount give generic tree code indexed
 * access to the four keywords. Copy, Replace and the nested Builder never change a node; each
 * builds a new one through OraEmit. The Builder carries only the DELETE/PRESERVE choice, so ON,
 * COMMIT and ROWS come from the origin node or from the factory.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using System;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Represents the ORACLE <c>tableOnCommitRows</c> compound.</summary>
    /// <remarks>Grammar: <c>ON COMMIT { DELETE | PRESERVE } ROWS</c></remarks>
    public class OraTableOnCommitRows : OraCompound
    {
        /// <summary>Gets the keyword <c>ON</c>.</summary>
        public readonly SqlKeyword On;
        /// <summary>Gets the keyword <c>COMMIT</c>.</summary>
        public readonly SqlKeyword Commit;
        /// <summary>Gets the keyword <c>DELETE</c> or <c>PRESERVE</c>.</summary>
        public readonly SqlDeletePreserveKeyword DeletePreserve;
        /// <summary>Gets the keyword <c>ROWS</c>.</summary>
        public readonly SqlKeyword Rows;

        /// <summary>The name of this node type.</summary>
        public const string NodeName = "TableOnCommitRows";

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards on
        /// unchanged; it exists only so the null check runs inside the constructor initializer,
        /// before chaining.
        /// </summary>
        internal OraTableOnCommitRows(SqlKeyword on, SqlKeyword commit, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows)
            : this(MemberValidation(on, commit, deletePreserve, rows) ? on : null, commit, deletePreserve, rows, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlKeyword commit, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows)
        {
            // Names the first null member in grammar order, so with on and rows both null the
            // exception reports only "On".
            string missing =
                    on == null ? "On" :
                    commit == null ? "Commit" :
                    deletePreserve == null ? "DeletePreserve" :
                    rows == null ? "Rows" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "OraTableOnCommitRows must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields with no null check. The trailing int only separates this overload
        /// from the validating internal constructor with the same four keyword parameters, and
        /// Serializer.CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOnCommitRows(SqlKeyword on, SqlKeyword commit, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows, int __filler)
            : base(0)
        {
            On = on;
            Commit = commit;
            DeletePreserve = deletePreserve;
            Rows = rows;
        }

        /// <summary>
        /// Same validate-then-forward pattern as the first constructor, but this one also keeps the
        /// source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableOnCommitRows(SqlKeyword on, SqlKeyword commit, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, commit, deletePreserve, rows) ? on : null, commit, deletePreserve, rows) { }

        [ExcludeFromCodeCoverage]
        protected OraTableOnCommitRows(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword commit, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows)
            : base(ref locationInfo, false)
        {
            On = on;
            Commit = commit;
            DeletePreserve = deletePreserve;
            Rows = rows;
        }

        /// <summary>
        /// Builds a node with the given error flag and no keywords, so all four fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOnCommitRows(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <internaltoBeRevised="never" />
        [ExcludeFromCodeCoverage]
        protected internal OraTableOnCommitRows(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <internaltoBeRevised="never" />
        [ExcludeFromCodeCoverage]
        protected internal OraTableOnCommitRows(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a plain atom; the keyword fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOnCommitRows(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Matches Builder.TypeId, so a node and its builder report the same node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TableOnCommitRows;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow grammar order: ON, COMMIT, DELETE/PRESERVE, ROWS. Any other index,
            // negative or 4 and above, throws, which matches SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(On);
                case 1:
                    return slot.Fill(Commit);
                case 2:
                    return slot.Fill(DeletePreserve);
                case 3:
                    return slot.Fill(Rows);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases GetSlot handles.
                return 4;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory<OraTableOnCommitRows, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraTableOnCommitRows, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Supplies error nodes for both failure shapes, a source location or a run of plain atoms,
        /// and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTableOnCommitRows, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override OraTableOnCommitRows CreateErrorNode(ref LocationInfo location)
            {
                return new OraTableOnCommitRows(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override OraTableOnCommitRows CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTableOnCommitRows(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(OraTableOnCommitRows node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization infrastructure can
        /// discover it; Key marks this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTableOnCommitRows>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraTableOnCommitRows node, SerializerContext ctx)
            {
                // The four children are read back by position, so this order must match the reads
                // in CreateObject.
                ctx.Write(node.On);
                ctx.Write(node.Commit);
                ctx.Write(node.DeletePreserve);
                ctx.Write(node.Rows);
            }

            protected override OraTableOnCommitRows CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls take the children
                // in the order WriteChildren wrote them. The filler overload skips
                // MemberValidation, and a child of the wrong type fails at its cast.
                return new OraTableOnCommitRows((SqlKeyword)ctx.Read()!, (SqlKeyword)ctx.Read()!, (SqlDeletePreserveKeyword)ctx.Read()!, (SqlKeyword)ctx.Read()!, 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type among serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723778689705;

        /// <summary>Creates a node equal to this with the given members substituted.</summary>
        /// <returns>The replacement node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTableOnCommitRows Copy(SqlDeletePreserveKeyword deletePreserve = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null deletePreserve means "keep the current one", so Copy() with no arguments
            // gives an equal node that reuses the same child instances. ON, COMMIT and ROWS are
            // reused in every case.
            OraTableOnCommitRows replacement = OraEmit.Instance.CreateTableOnCommitRows(this.On, this.Commit, deletePreserve != null ? deletePreserve : this.DeletePreserve, this.Rows);
            // Records this node and its replacement as a copy, using the optional token source.
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context in slot order and builds the node from
            // whatever comes back.
            return OraEmit.Instance.CreateTableOnCommitRows(ctx.Apply(this.On), ctx.Apply(this.Commit), ctx.Apply(this.DeletePreserve), ctx.Apply(this.Rows));
        }

        /// <summary>Enables creation of type <see cref="OraTableOnCommitRows"/></summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTableOnCommitRows>
        {
            /// <summary>
            /// The builder's only editable member; it stays null until it is set, unless it is
            /// seeded from an origin.
            /// </summary>
            private SqlDeletePreserveKeyword deletePreserve;
            public Builder(OraTableOnCommitRows origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    this.deletePreserve = origin.DeletePreserve;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TableOnCommitRows;
                }
            }

            /// <summary>Gets or sets the keyword <c>DELETE</c> or <c>PRESERVE</c>.</summary>
            public SqlDeletePreserveKeyword DeletePreserve
            {
                get { return this.deletePreserve; }
                set
                {
                    // Null is rejected only when building from scratch. With an origin, null is
                    // allowed and makes BuildImpl keep the origin's keyword, because Copy treats
                    // null as unchanged.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "DeletePreserve value can't be null.");
                    this.deletePreserve = value;
                    SetModified();
                }
            }

            protected override OraTableOnCommitRows BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Editing an existing node goes through Copy, so the origin's ON, COMMIT and
                    // ROWS are reused and the copy is tracked with the builder's token.
                    return this.Origin.Copy(this.deletePreserve, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the factory creates the whole node from the chosen
                    // keyword plus the builder's comments.
                    return OraEmit.Instance.TableOnCommitRows(this.deletePreserve, this.Comments);
                }
                catch (ArgumentNullException error)
                {
                    // Turns a null-argument failure from the factory into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}
