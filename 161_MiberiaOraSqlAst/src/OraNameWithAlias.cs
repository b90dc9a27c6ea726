/*
 * Defines an Oracle SQL syntax-tree node holding a required SqlName and an optional
 * correlation-name alias, with constructors, slot access, copying, serialization and a Builder.
 * Copy, Replace and Builder.BuildImpl create nodes through OraEmit.Instance. The validated
 * constructors reject a null TableName, while the unvalidated one used by the Serializer does not
 * check. GetSlot and the Serializer both handle TableName first and Alias second, which is the
 * same order OraEmit receives them in.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public class OraNameWithAlias
        : OraCompound
    {
        public const string NodeName = "NameWithAlias";

        private const long uniqueKey = 639276723779905248L;

        #region Members

        /// <summary>
        /// This member is required. MemberValidation and the Builder setter both reject null, but
        /// error-node constructors leave it null.
        /// </summary>
        public readonly SqlName TableName;

        /// <summary>
        /// This field is not readonly, so it can be reassigned after construction, unlike
        /// TableName.
        /// </summary>
        public Option<SqlAsCorrelationName> Alias;

        #endregion

        #region Constructors

        /// <summary>
        /// The ternary runs MemberValidation before chaining. The null branch is never taken,
        /// because validation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraNameWithAlias(SqlName tableName, Option<SqlAsCorrelationName> alias) : this(
            MemberValidation(tableName) ? tableName : null, alias, 0)
        { }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("TableName", "OraNameWithAlias must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is unused. It only separates this unvalidated constructor's signature
        /// from the internal two-argument one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraNameWithAlias(SqlName tableName, Option<SqlAsCorrelationName> alias, int __filler)
            : base(0)
        {
            TableName = tableName;
            Alias = alias;
        }

        /// <summary>
        /// Validated, location-carrying variant. Its base call passes false as isError.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraNameWithAlias(SqlName tableName, Option<SqlAsCorrelationName> alias, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(tableName) ? tableName : null, alias)
        { }

        [ExcludeFromCodeCoverage()]
        protected OraNameWithAlias(ref LocationInfo locationInfo, SqlName tableName, Option<SqlAsCorrelationName> alias)
            : base(ref locationInfo, false)
        {
            TableName = tableName;
            Alias = alias;
        }

        /// <summary>
        /// The isError flag goes straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraNameWithAlias(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text with default fields. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraNameWithAlias(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location, always flagged as an error, with default fields.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraNameWithAlias(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage()]
        protected OraNameWithAlias(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        { get { return OraConstants.NameWithAlias; } }

        /// <summary>
        /// Slot 0 is TableName and slot 1 is the optional alias, which fills the slot itself. Other
        /// indexes throw, consistent with a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(TableName);
            if (index == 1) return Alias.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Factory

        /// <summary>
        /// Creates error nodes and builders for the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory
            : Factory<OraNameWithAlias, Builder>
        {
            protected override OraNameWithAlias CreateErrorNode(ref LocationInfo location)
            {
                return new OraNameWithAlias(ref location);
            }

            protected override OraNameWithAlias CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNameWithAlias(text);
            }

            public override Builder CreateBuilder(OraNameWithAlias node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage()]
        public static Factory<OraNameWithAlias, Builder> Factory
        {
            // The factory is built lazily on first access, then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// A null argument keeps the current value. For example, Copy(tableName: n) keeps Alias.
        /// Because alias is a nullable Option, null means "keep", while any supplied Option
        /// replaces Alias. The copy is tracked before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraNameWithAlias Copy(
            SqlName tableName = null,
            Option<SqlAsCorrelationName>? alias = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraNameWithAlias copy = OraEmit.Instance.CreateNameWithAlias(tableName ?? TableName, alias ?? Alias);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from ctx.Apply applied to each member, TableName first.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateNameWithAlias(
                ctx.Apply(TableName),
                ctx.Apply(Alias));
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<OraNameWithAlias>
        {
            /// <summary>
            /// Returns the class-level uniqueKey constant.
            /// </summary>
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(OraNameWithAlias node, SerializerContext ctx)
            {
                ctx.Write(node.TableName);
                node.Alias.Serialize(ctx);
            }

            /// <summary>
            /// Reads TableName and then the alias Option, mirroring WriteChildren. The 0 selects
            /// the constructor that skips validation.
            /// </summary>
            protected override OraNameWithAlias CreateObject(SerializerContext ctx)
            {
                return new OraNameWithAlias(
                    (SqlName)ctx.Read(),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Holds each member as a value or a nested builder until BuildImpl produces the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder
            : CompoundBuilder<OraNameWithAlias>
        {
            #region Members

            private Member<SqlName> tableName;

            private Member<SqlAsCorrelationName> alias;

            #endregion

            #region Constructors

            /// <summary>
            /// Prefills from origin. An alias is copied only when the origin's Option has a value.
            /// </summary>
            public Builder(OraNameWithAlias origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    tableName.Value = origin.TableName;
                    if (origin.Alias.HasValue)
                    {
                        alias.Value = origin.Alias.Value;
                    }
                }
            }
            #endregion

            #region Rebus, Language

            public override int TypeId
            { get { return OraConstants.NameWithAlias; } }

            #endregion

            #region Slots

            #region Slot TableName

            public SqlName TableName
            {
                get
                {
                    return tableName.Value;
                }
                set
                {
                    // Null is rejected, so TableName can be missing only if it was never set.
                    tableName.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
                }
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                tableName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.tableName);
            }
            #endregion

            #region Slot Alias

            public SqlAsCorrelationName Alias
            {
                get
                {
                    return alias.Value;
                }
                set
                {
                    // Null is accepted here, because the alias is optional.
                    alias.SetValue(value, this);
                }
            }

            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passing the field by reference lets GetBuilder act on this builder's own member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref alias);
            }

            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsCorrelationName
            {
                alias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAliasSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the alias field.
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, b => ref b.alias);
            }
            #endregion

            #endregion

            #region Build

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so CopyTrackerToken is applied. A
            /// nested alias builder's result wins over a stored alias; ?? falls back when Build
            /// returns null.
            /// </summary>
            protected override OraNameWithAlias BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        tableName: tableName.GetValue(),
                        alias: Option.New(alias.Builder?.Build() ?? alias.Value),
                        trackerTokenSource: CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.NameWithAlias(
                        tableName.GetValue(),
                        alias.Builder?.Build() ?? alias.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from creation is replaced by the exception
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion
    }
}
