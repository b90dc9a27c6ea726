/*
 * Represents an Oracle JSON storage clause as an immutable syntax-tree node with eight children: a
 * leading keyword, parentheses around a comma-separated list of column names, a STORE keyword, an
 * AS keyword, an optional LOB segment name and optional parenthesized parameters. Internal
 * constructors validate the six required children and then hand off to protected constructors that
 * assign the fields; the remaining constructors create error nodes. GetSlot, the Serializer and
 * Replace all visit the children in the same fixed order. The nested Builder holds the three
 * changeable children and produces a node either by copying its origin or by emitting a new one
 * through OraEmit.
 */
#nullable disable

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraJsonStorageClause : OraColumnProperty
    {
        /// <summary>
        /// Children in source order; the first six must be non-null when built through the internal
        /// constructors, while the last two are Option wrappers that may be empty.
        /// </summary>
        public readonly SqlKeyword Json;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlName, SqlComma> JsonColumns;
        public readonly SqlPunctuator Rpar;
        public readonly OraKeyword Store;
        public readonly SqlKeyword Aas;
        public readonly Option<SqlName> LobSegname;
        public readonly Option<SqlParenthesizedClauseSequence> JsonParameters;

        public const string NodeName = "JsonStorageClause";

        #region Factory
        /// <exclude/>
        private static NodeFactory factory;
        #endregion

        /// <exclude/>
        private const long uniqueKey = 639276723778410979L;

        /// <summary>
        /// Initializes a new instance of class <see cref="OraJsonStorageClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonStorageClause(SqlKeyword json, SqlPunctuator lpar, Sequence<SqlName, SqlComma> jsonColumns, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<SqlName> lobSegname, Option<SqlParenthesizedClauseSequence> jsonParameters) : this(MemberValidation(json, lpar, jsonColumns, rpar, store, aas) ? json : default(SqlKeyword), lpar, jsonColumns, rpar, store, aas, lobSegname, jsonParameters, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one, so with both
        /// lpar and store null the exception names "Lpar". The optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword json, SqlPunctuator lpar, Sequence<SqlName, SqlComma> jsonColumns, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas)
        {
            string nullMember = json == null ? "Json" :
                                lpar == null ? "Lpar" :
                                jsonColumns == null ? "JsonColumns" :
                                rpar == null ? "Rpar" :
                                store == null ? "Store" :
                                aas == null ? "Aas" :
                                default(string);
            // Returning true exists only so the call can sit inside the ternary in a constructor
            // initializer, which forces validation to run before the chained constructor assigns
            // anything.
            if (nullMember != null) { throw new System.ArgumentNullException(nullMember, "OraJsonStorageClause must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal one with the
        /// same member list. This path skips MemberValidation and is the one
        /// Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonStorageClause(SqlKeyword json, SqlPunctuator lpar, Sequence<SqlName, SqlComma> jsonColumns, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<SqlName> lobSegname, Option<SqlParenthesizedClauseSequence> jsonParameters, int __filler) : base(0)
        {
            Json = json;
            Lpar = lpar;
            JsonColumns = jsonColumns;
            Rpar = rpar;
            Store = store;
            Aas = aas;
            LobSegname = lobSegname;
            JsonParameters = jsonParameters;
        }

        /// <summary>
        /// Initializes a new instance of class <see cref="OraJsonStorageClause"/> with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonStorageClause(SqlKeyword json, SqlPunctuator lpar, Sequence<SqlName, SqlComma> jsonColumns, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<SqlName> lobSegname, Option<SqlParenthesizedClauseSequence> jsonParameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(json, lpar, jsonColumns, rpar, store, aas) ? json : default(SqlKeyword), lpar, jsonColumns, rpar, store, aas, lobSegname, jsonParameters)
        {
        }

        /// <summary>
        /// The location comes first here to give this overload a signature distinct from the
        /// internal location constructor, and isError is passed as false because all children are
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonStorageClause(ref LocationInfo locationInfo, SqlKeyword json, SqlPunctuator lpar, Sequence<SqlName, SqlComma> jsonColumns, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<SqlName> lobSegname, Option<SqlParenthesizedClauseSequence> jsonParameters) : base(ref locationInfo, false)
        {
            Json = json;
            Lpar = lpar;
            JsonColumns = jsonColumns;
            Rpar = rpar;
            Store = store;
            Aas = aas;
            LobSegname = lobSegname;
            JsonParameters = jsonParameters;
        }

        /// <summary>
        /// Leaves every child field null, so such a node carries only location and error state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonStorageClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atoms; NodeFactory uses it when only text is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonStorageClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node from a location alone, always with isError true;
        /// NodeFactory.CreateErrorNode relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonStorageClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Initializes a new instance of class <see cref="OraJsonStorageClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonStorageClause(PlainAtom node) : base(node)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.JsonStorageClause; } }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order must match the constructor parameters and the Serializer. Sequences and
            // options fill the slot themselves through Fill(ref slot) rather than slot.Fill.
            switch(index)
            {
            case 0: return slot.Fill(Json);
            case 1: return slot.Fill(Lpar);
            case 2: return JsonColumns.Fill(ref slot);
            case 3: return slot.Fill(Rpar);
            case 4: return slot.Fill(Store);
            case 5: return slot.Fill(Aas);
            case 6: return LobSegname.Fill(ref slot);
            case 7: return JsonParameters.Fill(ref slot);
            default:
                // Valid indexes are 0 through 7, which agrees with SlotCount returning 8.
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonStorageClause, OraJsonStorageClause.Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public OraJsonStorageClause Copy(Sequence<SqlName, SqlComma> jsonColumns = null, Option<SqlName>? lobSegname = null, Option<SqlParenthesizedClauseSequence>? jsonParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current value, while a supplied Option without a
            // value clears that member; the token children are always taken from this node.
            // TrackCopy then links the copy to this node through the optional token source.
            OraJsonStorageClause copy = OraEmit.Instance.CreateJsonStorageClause(Json, Lpar, jsonColumns ?? JsonColumns, Rpar, Store, Aas, lobSegname ?? LobSegname, jsonParameters ?? JsonParameters);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the fixed tokens, passes through the replacer context in slot
            // order before the node is re-emitted.
            return OraEmit.Instance.CreateJsonStorageClause(ctx.Apply<SqlKeyword>(Json), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlName, SqlComma>(JsonColumns), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<OraKeyword>(Store), ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlName>(LobSegname), ctx.Apply<SqlParenthesizedClauseSequence>(JsonParameters));
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonStorageClause, OraJsonStorageClause.Builder>
        {
            protected override OraJsonStorageClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraJsonStorageClause(ref location);
            }

            protected override OraJsonStorageClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonStorageClause(text);
            }

            public override OraJsonStorageClause.Builder CreateBuilder(OraJsonStorageClause node)
            {
                return new OraJsonStorageClause.Builder(node);
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonStorageClause>
        {
            /// <exclude/>
            public override long Key { get { return uniqueKey; } }

            /// <exclude/>
            protected override void WriteChildren(OraJsonStorageClause node, SerializerContext ctx)
            {
                // Write order must mirror the read order in CreateObject exactly, or
                // deserialization will cast the wrong child.
                ctx.Write(node.Json);
                ctx.Write(node.Lpar);
                node.JsonColumns.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.Store);
                ctx.Write(node.Aas);
                node.LobSegname.Serialize(ctx);
                node.JsonParameters.Serialize(ctx);
            }

            /// <exclude/>
            protected override OraJsonStorageClause CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so a deserialized node gets no null
                // checks and no location information.
                return new OraJsonStorageClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), Option<SqlParenthesizedClauseSequence>.Read(ctx), 0);
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonStorageClause>
        {
            /// <summary>
            /// Only the column list and the two optional members can be changed; the token children
            /// come either from the origin or from OraEmit.JsonStorageClause.
            /// </summary>
            private Sequence<SqlName, SqlComma> jsonColumns;
            private SequenceBuilder<SqlName, SqlComma> jsonColumnsBuilder;
            private Member<SqlName> lobSegname;
            private Member<SqlParenthesizedClauseSequence> jsonParameters;

            /// <exclude/>
            public Builder(OraJsonStorageClause origin = null) : base(origin)
            {
                // When the origin lacks an optional member, the corresponding Member field keeps
                // its default and so builds as no value.
                if (origin is not null)
                {
                    jsonColumns = origin.JsonColumns;
                    if (origin.LobSegname.HasValue)
                    {
                        lobSegname.Value = origin.LobSegname.Value;
                    }
                    if (origin.JsonParameters.HasValue)
                    {
                        jsonParameters.Value = origin.JsonParameters.Value;
                    }
                }
            }

            /// <exclude/>
            public override int TypeId { get { return OraConstants.JsonStorageClause; } }

            public SequenceBuilder<SqlName, SqlComma> JsonColumnsBuilder
            {
                get
                {
                    // The sequence builder is created lazily from the current column list; once it
                    // exists, BuildImpl prefers its output over the stored sequence.
                    return jsonColumnsBuilder ?? (jsonColumnsBuilder = CreateSequenceBuilder(jsonColumns));
                }
            }

            public Sequence<SqlName, SqlComma> JsonColumns
            {
                get
                {
                    return jsonColumns;
                }
                set
                {
                    // Dropping the pending sequence builder makes the newly assigned list the one
                    // BuildImpl uses.
                    jsonColumns = value;
                    SetModified();
                    jsonColumnsBuilder = null;
                }
            }

            public SqlName LobSegname
            {
                get
                {
                    return lobSegname.Value;
                }
                set
                {
                    // Stores a plain value through the member, which is handed this builder as its
                    // owner.
                    lobSegname.SetValue(value, this);
                }
            }

            public TBuilder GetLobSegnameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lobSegname);
            }

            public void SetLobSegnameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                lobSegname.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetLobSegnameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own member
                // field rather than a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.lobSegname);
            }

            public SqlParenthesizedClauseSequence JsonParameters
            {
                get
                {
                    return jsonParameters.Value;
                }
                set
                {
                    jsonParameters.SetValue(value, this);
                }
            }

            public TBuilder GetJsonParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedClauseSequence where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref jsonParameters);
            }

            public SqlParenthesizedClauseSequence.Builder GetJsonParametersBuilder()
            {
                // Convenience overload that uses the default SqlParenthesizedClauseSequence
                // factory.
                return GetJsonParametersBuilder(SqlParenthesizedClauseSequence.Factory);
            }

            public void SetJsonParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedClauseSequence
            {
                jsonParameters.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParenthesizedClauseSequence> GetJsonParametersSlot()
            {
                return CreateMemberProxy<Builder, SqlParenthesizedClauseSequence>(this, builder => ref builder.jsonParameters);
            }

            protected override OraJsonStorageClause BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, any pending sub-builder is built and preferred over the
                    // stored value. Routing through Copy keeps the origin's tokens and records the
                    // copy with CopyTrackerToken.
                    return Origin.Copy(jsonColumnsBuilder?.Build() ?? jsonColumns, Option.New(lobSegname.Builder?.Build() ?? lobSegname.Value), Option.New(jsonParameters.Builder?.Build() ?? jsonParameters.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, OraEmit supplies the tokens itself and attaches the
                    // collected Comments. A missing required value surfaces as
                    // ArgumentNullException, which GetMissingMemberException turns into the
                    // builder's own exception.
                    return OraEmit.Instance.JsonStorageClause(jsonColumnsBuilder?.Build() ?? jsonColumns, lobSegname.Builder?.Build() ?? lobSegname.Value, jsonParameters.Builder?.Build() ?? jsonParameters.Value, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
