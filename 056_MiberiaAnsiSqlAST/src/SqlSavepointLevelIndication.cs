/*
 * Represents a NEW or OLD SAVEPOINT LEVEL routine characteristic as an immutable AST node with
 * three required keyword children. Construction null-checks all three before storing them.
 * Traversal, serialization and replacement keep the order NewOrOld, Savepoint, Level. Only the
 * NEW/OLD choice is editable: the Builder keeps it as a NewOldKeyword value and turns it back into
 * a keyword node when building. On copy, the SAVEPOINT and LEVEL keywords are reused from the
 * original node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.AnsiSql.AST
{
    /// <abstract> false </abstract>
    /// <summary>
    /// &lt;routine characteristic&gt; ::=
    ///[ &lt;data access&gt; ] |
    ///--[ &lt;dynamic result sets characteristic&gt; ] |
    ///[ &lt;null call clause&gt; ] |
    ///specify &lt;savepoint level indication&gt;
    ///&lt;routine characteristic&gt; ::=
    ///&lt;specific name&gt; |
    ///&lt;deterministic characteristic&gt; |
    ///&lt;NULL-call clause&gt; |
    ///&lt;dynamic result sets characteristic&gt;
    ///&lt;savepoint level indication&gt; ::=
    ///NEW SAVEPOINT LEVEL | OLD SAVEPOINT LEVE
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlSavepointLevelIndication : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Keyword node whose Kind the Builder reads as a NewOldKeyword value.
        /// </summary>
        public readonly SqlNewOldKeyword NewOrOld;
        /// <summary>
        /// Reused unchanged by Copy; no Builder property edits it.
        /// </summary>
        public readonly SqlKeyword Savepoint;
        /// <summary>
        /// Like Savepoint, reused unchanged by Copy and not editable through the Builder.
        /// </summary>
        public readonly SqlKeyword Level;
        public const string NodeName = "SavepointLevelIndication";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long @uniqueKey = 639276723486388969L;

        /// <summary>
        /// Validates all three children inside the this(...) arguments, before any base constructor
        /// runs. MemberValidation throws or returns true, so newOrOld always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSavepointLevelIndication(SqlNewOldKeyword newOrOld, SqlKeyword savepoint, SqlKeyword level) : this(MemberValidation(newOrOld, savepoint, level) ? newOrOld : null, savepoint, level, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlNewOldKeyword newOrOld, SqlKeyword savepoint, SqlKeyword level)
        {
            // The first null in the order NewOrOld, Savepoint, Level is the one reported.
            string missingMember = newOrOld == null ? "NewOrOld" : 
                                   savepoint == null ? "Savepoint" : 
                                   level == null ? "Level" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlSavepointLevelIndication must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// Stores the three keywords unchecked. The int parameter only selects this overload, which
        /// the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSavepointLevelIndication(SqlNewOldKeyword newOrOld, SqlKeyword savepoint, SqlKeyword level, int __filler) : base(0)
        {
            NewOrOld = newOrOld;
            Savepoint = savepoint;
            Level = level;
        }

        /// <summary>
        /// Validates like the constructor above but keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSavepointLevelIndication(SqlNewOldKeyword newOrOld, SqlKeyword savepoint, SqlKeyword level, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(newOrOld, savepoint, level) ? newOrOld : null, savepoint, level)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSavepointLevelIndication(ref LocationInfo locationInfo, SqlNewOldKeyword newOrOld, SqlKeyword savepoint, SqlKeyword level) : base(ref locationInfo, false)
        {
            NewOrOld = newOrOld;
            Savepoint = savepoint;
            Level = level;
        }

        /// <summary>
        /// Subclass error constructor; no keyword is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSavepointLevelIndication(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node from raw text atoms with all three keywords left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSavepointLevelIndication(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError forced to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSavepointLevelIndication(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSavepointLevelIndication(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SavepointLevelIndication; } }

        /// <summary>
        /// Slots 0, 1 and 2 map to NewOrOld, Savepoint and Level, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(NewOrOld);
                case 1: return slot.Fill(Savepoint);
                case 2: return slot.Fill(Level);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSavepointLevelIndication, SqlSavepointLevelIndication.Builder> Factory
        {
            get
            {
                // Created lazily on first access and cached afterwards.
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// A null kind keeps the current keyword node. A non-null kind makes a new node through
        /// SqlEmit.NewOldKeyword, passing default as the second argument instead of anything from
        /// the old keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSavepointLevelIndication Copy(NewOldKeyword? newOrOld = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateSavepointLevelIndication(newOrOld: newOrOld == null? this.NewOrOld : SqlEmit.Instance.NewOldKeyword(kind: newOrOld.Value, default), savepoint: this.Savepoint, level: this.Level);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each keyword and builds a new node from the results.
            return SqlEmit.Instance.CreateSavepointLevelIndication(ctx.Apply<SqlNewOldKeyword>(this.NewOrOld), ctx.Apply<SqlKeyword>(this.Savepoint), ctx.Apply<SqlKeyword>(this.Level));
        }

        /// <summary>
        /// Represents the SavepointLevelIndication AST node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSavepointLevelIndication, SqlSavepointLevelIndication.Builder>
        {
            protected override SqlSavepointLevelIndication CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSavepointLevelIndication(ref location);
            }

            protected override SqlSavepointLevelIndication CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSavepointLevelIndication(text);
            }

            public override SqlSavepointLevelIndication.Builder CreateBuilder(SqlSavepointLevelIndication node)
            {
                return new SqlSavepointLevelIndication.Builder(node);
            }
        }
        /// <summary>
        /// The SavepointLevelIndication node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSavepointLevelIndication>
        {
            public override long Key => SqlSavepointLevelIndication.@uniqueKey;

            /// <summary>
            /// The write order must match the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlSavepointLevelIndication node, SerializerContext ctx)
            {
                ctx.Write<SqlNewOldKeyword>(node.NewOrOld);
                ctx.Write<SqlKeyword>(node.Savepoint);
                ctx.Write<SqlKeyword>(node.Level);
            }

            protected override SqlSavepointLevelIndication CreateObject(SerializerContext ctx)
            {
                // Casts each read back to its member type and uses the non-validating constructor.
                return new SqlSavepointLevelIndication((SqlNewOldKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for SavepointLevelIndication.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlSavepointLevelIndication>
        {
            /// <summary>
            /// Holds the kind as a plain value. With no origin and no set, it is the enum's default
            /// value.
            /// </summary>
            private NewOldKeyword newOrOld;

            public Builder(SqlSavepointLevelIndication origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Converts the keyword node's Kind to the enum so the builder edits a value
                    // rather than a node.
                    newOrOld = (NewOldKeyword)origin.NewOrOld.Kind;
                }
            }

            public override int TypeId => SqlConstants.SavepointLevelIndication;

            /// <summary>
            /// NewOrOld
            /// </summary>
            public NewOldKeyword NewOrOld
            {
                get
                {
                    return newOrOld;
                }
                set
                {
                    // Any assignment marks the builder modified, even when the value is unchanged.
                    newOrOld = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// newOrOld is non-nullable, so with an origin Copy always receives a value and
            /// rebuilds the NewOrOld keyword from it. Editing nothing still yields a new keyword
            /// node of the same kind. Without an origin, SqlEmit builds the node from the kind and
            /// the builder's Comments.
            /// </summary>
            protected override SqlSavepointLevelIndication BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(newOrOld, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.SavepointLevelIndication(newOrOld, Comments);
                }
                catch (ArgumentNullException argumentException)
                {
                    // An ArgumentNullException raised by SqlEmit is converted through
                    // GetMissingMemberException.
                    throw GetMissingMemberException(argumentException);
                }
            }
        }
    }
}
