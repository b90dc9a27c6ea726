/*
 * Models one parsed SnowFlake semantic-table clause as an immutable syntax node holding eight
 * children: an alias name, a keyword, a source name, two keywords, a left parenthesis, a key
 * column name and a right parenthesis. The constructors, GetSlot, the Serializer and Replace all
 * handle those children in that same order, so the order is part of the node's contract. Nodes are
 * made in three ways: the validating constructors or SfEmit for normal nodes, the nested factory
 * for error nodes, and the Builder for nodes assembled or edited one member at a time.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmSemanticTable : SfCompound
    {
        public readonly SqlName Alias;
        public readonly SqlKeyword Aas;
        public readonly SqlName Source;
        public readonly SqlKeyword Primary;
        public readonly SqlKeyword Key;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName KeyColumn;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "DcmSemanticTable";

        private static NodeFactory factory;

        /// <summary>
        /// Runs MemberValidation inside the constructor-chain argument list, so a null member
        /// throws before any field is assigned; the check either throws or returns true, so alias
        /// is always passed through, and the trailing 0 only selects the non-validating overload.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticTable(SqlName @alias, SqlKeyword @aas, SqlName @source, SqlKeyword @primary, SqlKeyword @key, SqlPunctuator @lpar, SqlName @keyColumn, SqlPunctuator @rpar)
            : this(MemberValidation(@alias, @aas, @source, @primary, @key, @lpar, @keyColumn, @rpar) ? @alias : null, @aas, @source, @primary, @key, @lpar, @keyColumn, @rpar, 0)
        {
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName @alias, SqlKeyword @aas, SqlName @source, SqlKeyword @primary, SqlKeyword @key, SqlPunctuator @lpar, SqlName @keyColumn, SqlPunctuator @rpar)
        {
            // Names only the first null member, in declared order; for example, if Source and Key
            // are both null, the exception names Source.
            string error = @alias == null ? nameof(Alias) : @aas == null ? nameof(Aas) : @source == null ? nameof(Source) : @primary == null ? nameof(Primary) : @key == null ? nameof(Key) : @lpar == null ? nameof(Lpar) : @keyColumn == null ? nameof(KeyColumn) : @rpar == null ? nameof(Rpar) : null;
            if (error != null) throw new ArgumentNullException(error, "SfDcmSemanticTable must not contain null members.");
            return true;
        }
        /// <summary>
        /// Sets fields without any null check; the Serializer builds nodes through this overload,
        /// so deserialized nodes are not validated here.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticTable(SqlName @alias, SqlKeyword @aas, SqlName @source, SqlKeyword @primary, SqlKeyword @key, SqlPunctuator @lpar, SqlName @keyColumn, SqlPunctuator @rpar, int __filler) : base(0)
        {
            this.Alias = @alias;
            this.Aas = @aas;
            this.Source = @source;
            this.Primary = @primary;
            this.Key = @key;
            this.Lpar = @lpar;
            this.KeyColumn = @keyColumn;
            this.Rpar = @rpar;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the node also carries a source
        /// location.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticTable(SqlName @alias, SqlKeyword @aas, SqlName @source, SqlKeyword @primary, SqlKeyword @key, SqlPunctuator @lpar, SqlName @keyColumn, SqlPunctuator @rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@alias, @aas, @source, @primary, @key, @lpar, @keyColumn, @rpar) ? @alias : null, @aas, @source, @primary, @key, @lpar, @keyColumn, @rpar)
        {
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticTable(ref LocationInfo locationInfo, SqlName @alias, SqlKeyword @aas, SqlName @source, SqlKeyword @primary, SqlKeyword @key, SqlPunctuator @lpar, SqlName @keyColumn, SqlPunctuator @rpar)
            : base(ref locationInfo, false)
        {
            this.Alias = @alias;
            this.Aas = @aas;
            this.Source = @source;
            this.Primary = @primary;
            this.Key = @key;
            this.Lpar = @lpar;
            this.KeyColumn = @keyColumn;
            this.Rpar = @rpar;
        }
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
    
        }
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticTable(Sequence<PlainAtom> text) : base(text)
        {
    
        }
        /// <summary>
        /// Builds an error node with only a location, so all eight members stay null; the nested
        /// factory uses it for error recovery.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        /// <summary>
        /// Wraps a single atom and leaves all members null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticTable(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            [DebuggerStepThrough()]
            get
            {
                return SfConstants.DcmSemanticTable;
            }
        }

        /// <summary>
        /// Exposes children by position, 0 being Alias and 7 being Rpar, matching SlotCount; any
        /// other index, including a negative one, throws ArgumentException.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int @index, ref Slot slot)
        {
            switch (@index)
            {
                case 0: return slot.Fill(this.Alias);
                case 1: return slot.Fill(this.Aas);
                case 2: return slot.Fill(this.Source);
                case 3: return slot.Fill(this.Primary);
                case 4: return slot.Fill(this.Key);
                case 5: return slot.Fill(this.Lpar);
                case 6: return slot.Fill(this.KeyColumn);
                case 7: return slot.Fill(this.Rpar);

                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a child means changing both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [DebuggerStepThrough()]
            get { return 8; }
        }
    
        /// <summary>
        /// Supplies error nodes from either a location or a text sequence, and builders that start
        /// from an existing node.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmSemanticTable, Builder>
        {
            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override SfDcmSemanticTable CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmSemanticTable(ref location);
            }
            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override SfDcmSemanticTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmSemanticTable(text);
            }
            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfDcmSemanticTable node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Creates the factory on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmSemanticTable, Builder> Factory
        {
            [DebuggerStepThrough]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key; changing it would
        /// make earlier serialized nodes unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639301963484116273;
        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate, so it can be found
        /// through MEF composition rather than direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmSemanticTable>
        {
            public override long Key
            {
                [ExcludeFromCodeCoverage]
                get { return SfDcmSemanticTable.uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, because children are
            /// written as a plain sequence with no names attached.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfDcmSemanticTable node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.Alias);
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlName>(node.Source);
                ctx.Write<SqlKeyword>(node.Primary);
                ctx.Write<SqlKeyword>(node.Key);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlName>(node.KeyColumn);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }
            [ExcludeFromCodeCoverage]
            protected override SfDcmSemanticTable CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the eight Read calls consume children
                // in the order WriteChildren wrote them.
                return new SfDcmSemanticTable((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Only the three names can be replaced; keywords and punctuators are always reused from
        /// this node, and a null argument means keep the current value, so Copy cannot clear a
        /// member.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticTable Copy(SqlName @alias = null, SqlName @source = null, SqlName @keyColumn = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfDcmSemanticTable res = SfEmit.Instance.CreateDcmSemanticTable(@alias ?? this.Alias, this.Aas, @source ?? this.Source, this.Primary, this.Key, this.Lpar, @keyColumn ?? this.KeyColumn, this.Rpar);
            // Records the new node as a copy of this one, using the supplied token source.
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDcmSemanticTable(ctx.Apply<SqlName>(this.Alias), ctx.Apply<SqlKeyword>(this.Aas), ctx.Apply<SqlName>(this.Source), ctx.Apply<SqlKeyword>(this.Primary), ctx.Apply<SqlKeyword>(this.Key), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlName>(this.KeyColumn), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        /// <summary>
        /// Edits only the three name members; the keywords and punctuators are never exposed here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfDcmSemanticTable>
        {
            Member<SqlName> @alias;
            Member<SqlName> @source;
            Member<SqlName> @keyColumn;

            [DebuggerStepThrough]
            public Builder(SfDcmSemanticTable @origin = null) : base(@origin)
            { 
                // Seeds the three members from the origin so unchanged members survive BuildImpl,
                // which copies the origin.
                if (@origin != null)
                {
                    alias.Value = @origin.Alias;
                    source.Value = @origin.Source;
                    keyColumn.Value = @origin.KeyColumn;
                }
            }

            public override int TypeId { [DebuggerStepThrough] get { return SfConstants.DcmSemanticTable; } }

            public SqlName Alias {
                [DebuggerStepThrough]
                set {
                    // Null is rejected at assignment, so a member can be left unset but never
                    // explicitly set to null.
                    alias.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Alias value can't be null."), this);
                }
                [DebuggerStepThrough]
                get {
                    return alias.Value;
                }
            }

            [DebuggerStepThrough]
            public TBuilder GetAliasBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so the child builder is stored in this builder's
                // own member rather than in a copy.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref alias);
            }

            [DebuggerStepThrough]
            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Assigns a child builder to the member instead of a finished value.
                alias.SetBuilder(builder, this);
            }

            [DebuggerStepThrough]
            public MemberProxy<SqlName> GetAliasSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's member directly.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.alias);
            }

            public SqlName Source {
                [DebuggerStepThrough]
                set {
                    // Same null rule as Alias.
                    source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this);
                }
                [DebuggerStepThrough]
                get {
                    return source.Value;
                }
            }

            [DebuggerStepThrough]
            public TBuilder GetSourceBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same by-reference handling as GetAliasBuilder, for Source.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref source);
            }

            [DebuggerStepThrough]
            public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Assigns a child builder to the Source member.
                source.SetBuilder(builder, this);
            }

            [DebuggerStepThrough]
            public MemberProxy<SqlName> GetSourceSlot()
            {
                // Gives a proxy over the Source field by reference.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.source);
            }

            public SqlName KeyColumn {
                [DebuggerStepThrough]
                set {
                    // Same null rule as Alias.
                    keyColumn.SetValue(value ?? throw new ArgumentNullException(nameof(value), "KeyColumn value can't be null."), this);
                }
                [DebuggerStepThrough]
                get {
                    return keyColumn.Value;
                }
            }

            [DebuggerStepThrough]
            public TBuilder GetKeyColumnBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same by-reference handling as GetAliasBuilder, for KeyColumn.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref keyColumn);
            }

            [DebuggerStepThrough]
            public void SetKeyColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Assigns a child builder to the KeyColumn member.
                keyColumn.SetBuilder(builder, this);
            }

            [DebuggerStepThrough]
            public MemberProxy<SqlName> GetKeyColumnSlot()
            {
                // Gives a proxy over the KeyColumn field by reference.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.keyColumn);
            }

            [DebuggerStepThrough]
            protected override SfDcmSemanticTable BuildImpl()
            {
                // With an origin, the new node keeps the origin's keywords and punctuators through
                // Copy, and the copy is tracked with this builder's token.
                if (Origin != null)
                {
                    return Origin.Copy(alias.GetValue(), source.GetValue(), keyColumn.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the three names and the collected comments are
                    // passed, so this node's keywords and punctuators are not taken from the
                    // builder.
                    return SfEmit.Instance.DcmSemanticTable(alias.GetValue(), source.GetValue(), keyColumn.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An unset member surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception; the origin path above is outside this
                    // try.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
