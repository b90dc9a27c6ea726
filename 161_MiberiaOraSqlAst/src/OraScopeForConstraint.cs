/*
 * Models a parsed scope-for constraint as an immutable syntax node with seven children: Scope,
 * For, Lpar, Identifier, Rpar, Is and ScopeTable. The children are exposed as readonly fields and,
 * in that order, as indexed slots. The internal constructors reject any null child before the
 * protected constructors assign fields, while error nodes keep only a location or raw text.
 * Serializer writes and reads the children in slot order, and NodeFactory yields error nodes and
 * builders. Builder exposes the two name children, Identifier and ScopeTable, and rebuilds by
 * copying an origin node or by emitting a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

    /// <summary>
    /// Node with two replaceable name children, Identifier and ScopeTable; the five keyword and
    /// punctuator children are reused from the source node.
    /// </summary>
    public class OraScopeForConstraint : OraOutOfLineRefConstraint
    {

        /// <summary>
        /// Every child is readonly and set only in constructors, so changing either name always
        /// produces a new node.
        /// </summary>
        public readonly SqlKeyword Scope;

        public readonly SqlKeyword For;

        public readonly SqlPunctuator Lpar;

        public readonly SqlName Identifier;

        public readonly SqlPunctuator Rpar;

        public readonly SqlKeyword Is;

        public readonly SqlName ScopeTable;

        public const string NodeName = "ScopeForConstraint";

        /// <summary>
        /// Null until Factory is first read, then holds the cached NodeFactory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serves as the Serializer's Key, separating this node type's data from
        /// OraRefConstraint's.
        /// </summary>
        private const long uniqueKey = 639276723778339748L;


        #region Constructors

        /// <summary>
        /// MemberValidation runs while the this(...) arguments are evaluated, so a null child
        /// throws before any field is set. Because it only returns true, scope is always forwarded,
        /// and the trailing 0 picks the protected overload whose int parameter only separates the
        /// two signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraScopeForConstraint(
            SqlKeyword scope,
            SqlKeyword @for,
            SqlPunctuator lpar,
            SqlName identifier,
            SqlPunctuator rpar,
            SqlKeyword @is,
            SqlName scopeTable)
            : this(
                MemberValidation(scope, @for, lpar, identifier, rpar, @is, scopeTable) ? scope : null,
                @for,
                lpar,
                identifier,
                rpar,
                @is,
                scopeTable,
            0)
        {
        }

        /// <summary>
        /// Stores the seven children unchecked; callers reach it after MemberValidation or from
        /// Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraScopeForConstraint(
            SqlKeyword scope,
            SqlKeyword @for,
            SqlPunctuator lpar,
            SqlName identifier,
            SqlPunctuator rpar,
            SqlKeyword @is,
            SqlName scopeTable,
            int __filler) : base(0)
        {
            Scope = scope;
            For = @for;
            Lpar = lpar;
            Identifier = identifier;
            Rpar = rpar;
            Is = @is;
            ScopeTable = scopeTable;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword scope, SqlKeyword @for, SqlPunctuator lpar, SqlName identifier, SqlPunctuator rpar, SqlKeyword @is, SqlName scopeTable)
        {
            // Tests the children in field order and names only the first null; with For and
            // ScopeTable both null, the exception's parameter name is "For".
            var nullChild = scope == null ? "Scope" :
                @for == null ? "For" :
                lpar == null ? "Lpar" :
                identifier == null ? "Identifier" :
                rpar == null ? "Rpar" :
                @is == null ? "Is" :
                scopeTable == null ? "ScopeTable" :
                null;

            if (nullChild != null)
            {
                throw new System.ArgumentNullException(nullChild, "OraScopeForConstraint must not contain null members.");
            }

            return true;
        }

        #endregion Constructors

        #region Serialization Constructors

        /// <summary>
        /// Validates all seven children and also records the source location; the protected target
        /// passes false as the error flag, marking a complete node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraScopeForConstraint(
            SqlKeyword scope,
            SqlKeyword @for,
            SqlPunctuator lpar,
            SqlName identifier,
            SqlPunctuator rpar,
            SqlKeyword @is,
            SqlName scopeTable,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(scope, @for, lpar, identifier, rpar, @is, scopeTable) ? scope : null,
                @for,
                lpar,
                identifier,
                rpar,
                @is,
                scopeTable)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraScopeForConstraint(ref LocationInfo locationInfo, SqlKeyword scope, SqlKeyword @for, SqlPunctuator lpar, SqlName identifier, SqlPunctuator rpar, SqlKeyword @is, SqlName scopeTable) : base(ref locationInfo, false)
        {
            Scope = scope;
            For = @for;
            Lpar = lpar;
            Identifier = identifier;
            Rpar = rpar;
            Is = @is;
            ScopeTable = scopeTable;
        }

        /// <summary>
        /// Location-only node with an error flag chosen by the caller; all seven children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraScopeForConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text for NodeFactory.CreateErrorNode; no child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraScopeForConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location alone, with the flag fixed to true and every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraScopeForConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        #endregion Serialization Constructors

        #region Copy Constructors

        /// <summary>
        /// Only the base copy constructor runs; none of the seven child fields is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraScopeForConstraint(PlainAtom node) : base(node)
        {
        }

        #endregion Copy Constructors

        #region Abstract Members Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ScopeForConstraint; } }

        /// <summary>
        /// Maps indexes 0 to 6 to the children in source order, matching SlotCount and the
        /// Serializer's order, and throws ArgumentException for any other index. For example, index
        /// 3 yields Identifier and index 6 yields ScopeTable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Scope);
                case 1:
                    return slot.Fill(For);
                case 2:
                    return slot.Fill(Lpar);
                case 3:
                    return slot.Fill(Identifier);
                case 4:
                    return slot.Fill(Rpar);
                case 5:
                    return slot.Fill(Is);
                case 6:
                    return slot.Fill(ScopeTable);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 7; } }

        #endregion Abstract Members Implementation

        #region Factory Access

        [ExcludeFromCodeCoverage]
        public static Factory<OraScopeForConstraint, Builder> Factory
        {
            // Creates the factory once on first access and returns the cached instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion Factory Access

        #region Copy

        /// <summary>
        /// Each name argument falls back to the current child when left null. For example,
        /// Copy(scopeTable: t) keeps this node's Identifier and replaces only ScopeTable, while
        /// Copy() rebuilds with all seven current children. TrackCopy then links the copy through
        /// the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraScopeForConstraint Copy(
            SqlName identifier = default(SqlName),
            SqlName scopeTable = default(SqlName),
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraScopeForConstraint node = OraEmit.Instance.CreateScopeForConstraint(this.Scope, this.For, this.Lpar, identifier ??
                this.Identifier, this.Rpar, this.Is, scopeTable ??
                this.ScopeTable);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes all seven children through ctx.Apply, so replacements can reach keywords and
        /// punctuators as well as the two names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateScopeForConstraint(
                ctx.Apply(this.Scope), ctx.Apply(this.For), ctx.Apply(this.Lpar), ctx.Apply(this.Identifier), ctx.Apply(this.Rpar), ctx.Apply(this.Is), ctx.Apply(this.ScopeTable));
        }

        #endregion Copy

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it by that
        /// contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraScopeForConstraint>
        {

            public override long Key
            { get { return OraScopeForConstraint.uniqueKey; } }

            protected override void WriteChildren(OraScopeForConstraint node, SerializerContext ctx)
            {
                // The write order must match the Read sequence in CreateObject, because children
                // are read back positionally and cast by position.
                ctx.Write(node.Scope);
                ctx.Write(node.For);
                ctx.Write(node.Lpar);
                ctx.Write(node.Identifier);
                ctx.Write(node.Rpar);
                ctx.Write(node.Is);
                ctx.Write(node.ScopeTable);
            }

            protected override OraScopeForConstraint CreateObject(SerializerContext ctx)
            {
                // Reads seven children in write order and casts each to its field type; the filler
                // constructor is used, so no null check runs on the stream's values.
                return new OraScopeForConstraint((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        #endregion Serialization

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraScopeForConstraint, Builder>
        {
            protected override OraScopeForConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new OraScopeForConstraint(ref location);
            }

            protected override OraScopeForConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraScopeForConstraint(text);
            }

            public override Builder CreateBuilder(OraScopeForConstraint node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraScopeForConstraint>
        {
            private Member<SqlName> identifier;

            private Member<SqlName> scopeTable;

            public Builder(OraScopeForConstraint origin = default(OraScopeForConstraint)) : base(origin)
            {
                // Copies both names from origin so an untouched builder rebuilds with the same
                // Identifier and ScopeTable.
                if (origin != null)
                {
                    this.identifier.Value = origin.Identifier;
                    this.scopeTable.Value = origin.ScopeTable;
                }
            }

            public override int TypeId
            { get { return OraConstants.ScopeForConstraint; } }

            public SqlName Identifier
            {
                get { return this.identifier.Value; }
                // A null value throws before SetValue, so the stored identifier is left unchanged.
                set { this.identifier.SetValue(value ?? throw new System.ArgumentNullException("value", "Identifier value can't be null."), this); }
            }

            public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.identifier);
            }

            public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.identifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetIdentifierSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's identifier
                // field in place.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.identifier);
            }

            public SqlName ScopeTable
            {
                get { return this.scopeTable.Value; }
                // Same null rule as Identifier: a null value throws and the stored scopeTable is
                // left unchanged.
                set { this.scopeTable.SetValue(value ?? throw new System.ArgumentNullException("value", "ScopeTable value can't be null."), this); }
            }

            public TBuilder GetScopeTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.scopeTable);
            }

            public void SetScopeTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.scopeTable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetScopeTableSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the scopeTable field.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.scopeTable);
            }

            protected override OraScopeForConstraint BuildImpl()
            {
                // With an origin, copies it and keeps its five keyword and punctuator children; a
                // null value from either member makes Copy keep the origin's child for that name.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(
                        this.identifier.GetValue(), this.scopeTable.GetValue(), base.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, both names and the collected Comments go to OraEmit, and
                    // any ArgumentNullException is rethrown as the exception
                    // GetMissingMemberException builds.
                    return OraEmit.Instance.ScopeForConstraint(identifier.GetValue(), scopeTable.GetValue(), base.Comments);
                }

                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
