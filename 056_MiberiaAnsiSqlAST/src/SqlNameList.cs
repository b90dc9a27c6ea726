/*
 * Represents a comma-separated list of SqlName nodes as one immutable compound node whose only
 * child slot holds the Names sequence. Internal constructors check Names for null before chaining
 * to protected ones, while error constructors build nodes without members. Copy, Replace and the
 * nested Builder produce new instances through SqlEmit.Instance. The Builder either copies an
 * origin node with a new sequence or emits a fresh list. The nested Serializer writes the sequence
 * and reads it back through the unchecked constructor, and NodeFactory supplies error nodes and
 * builders.
 */
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    

    /// <summary>
    /// Provides support for NameList nodes
    /// </summary>
    public partial class SqlNameList : SqlCompound, ISqlTriggerClause
    {
        /// <summary>
        /// Alternates SqlName items with SqlComma separators, and is the value used for slot 0, for
        /// serialization and for replacement.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> Names;
        public new const string NodeName = "NameList";
        /// <summary>
        /// Created on the first read of Factory and kept for all later reads.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723486311559L;

        /// <summary>
        /// The ternary always yields names, since MemberValidation either throws or returns true.
        /// It exists so that the null check runs before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNameList(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names)
            : this(MemberValidation(names) ? names : null, 0) 
        { }
        /// <summary>
        /// A null sequence throws ArgumentNullException naming "Names". Builder.BuildImpl catches
        /// that exception type around its SqlEmit call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names)
        {
            {
                if (names == null) { throw new ArgumentNullException("Names", "SqlNameList must not contain null members."); }
            }
            return true;
        }

        /// <summary>
        /// The int is unused and only separates this signature from the validating one above. Names
        /// is stored without any check, and Serializer.CreateObject calls this constructor
        /// directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameList(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names, int __filler)
            : base(0) 
        {
            this.Names = names;
        }

        /// <summary>
        /// Same check as the constructor above, but keeps the location supplied by the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNameList(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(names) ? names : null) 
        { }
        /// <summary>
        /// Passes false as isError, so a node built here is not an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameList(ref LocationInfo locationInfo, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names)
            : base(ref locationInfo, false) 
        {
            this.Names = names;
        }

        /// <summary>
        /// Leaves Names unset; isError comes from the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) 
        { }

        /// <summary>
        /// Error-node form built from raw text atoms, as NodeFactory.CreateErrorNode uses it; Names
        /// stays unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNameList(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes true as isError; NodeFactory uses it for error nodes at a location, with Names
        /// unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNameList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameList(PlainAtom node)
            : base(node) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NameList; } }

        /// <summary>
        /// Only index 0 is valid, and it hands the slot to Names.Fill. Any other index throws
        /// ArgumentException, in line with SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Names.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<SqlNameList, SqlNameList.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passing null for names keeps the current sequence, so Copy() with no arguments emits an
        /// equal list through SqlEmit.Instance.CreateNameList. TrackCopy then records the new node
        /// against the given token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlNameList Copy(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateNameList((names ?? this.Names));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Lets the replacer context rewrite the sequence and emits a new list from the result,
        /// leaving this node unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateNameList(ctx.Apply<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma>(this.Names));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlNameList, SqlNameList.Builder>
        {
            protected override SqlNameList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNameList(ref location);
            }

            protected override SqlNameList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNameList(text);
            }

            public override SqlNameList.Builder CreateBuilder(SqlNameList node)
            {
                return new SqlNameList.Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that a MEF composition can discover it. WriteChildren
        /// and CreateObject must handle the single sequence child in the same way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlNameList>
        {
            public override long Key { get { return SqlNameList.uniqueKey; } }

            protected override void WriteChildren(SqlNameList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Names.Serialize(ctx);
            }

            protected override SqlNameList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so the sequence that was read skips
                // MemberValidation.
                return new SqlNameList(Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlNameList>
        {
            /// <summary>
            /// Current sequence; it starts as the origin's Names and is replaced through the Names
            /// setter.
            /// </summary>
            private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> names;
            private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> namesBuilder;

            public Builder(SqlNameList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.names = origin.Names;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.NameList; }
            }

            /// <summary>
            /// Created lazily from the current names. Once it exists, BuildImpl prefers its built
            /// result over the names field.
            /// </summary>
            public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> NamesBuilder
            {
                get { return this.namesBuilder ?? (this.namesBuilder = base.CreateSequenceBuilder(this.names)); }
            }

            public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> Names
            {
                get 
                {
                    return this.names;
                }
                // Marks the builder modified and drops any existing NamesBuilder. Edits made
                // through the old sequence builder are discarded, and the next NamesBuilder read
                // starts from value.
                set
                {
                    names = value;
                    base.SetModified();
                    this.namesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the builder copies that node with the new sequence and the
            /// copy-tracker token. For example, after Names is set on a builder made from a node,
            /// the result is origin.Copy(newNames, token). Without an origin, it emits a fresh list
            /// through SqlEmit.Instance.NameList. An ArgumentNullException raised there is passed
            /// to GetMissingMemberException, and its result is thrown.
            /// </summary>
            protected override SqlNameList BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy((this.namesBuilder?.Build()) ?? this.names, base.CopyTrackerToken);
                }
                try
                {
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance.NameList((this.namesBuilder?.Build()) ?? this.names);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}

#pragma warning restore 1591
