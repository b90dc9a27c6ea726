/*
 * Represents an ALTER SYNONYM statement as an immutable syntax-tree node with four required
 * children: the ALTER and SYNONYM keywords, the synonym name and an action. Nodes come from the
 * validating internal constructors, from SqlEmit through Copy, Replace and the Builder, or from
 * the Serializer, which writes and reads children in one fixed order. GetSlot exposes the children
 * by position. The Builder holds only the name and the action and takes the keywords from its
 * origin node or from SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The node reports the SYNONYM category and ElementKind.AlterSynonym; GetName is not
    /// overridden, so it returns null.
    /// </summary>
    [GrammarElement("ALTER SYNONYM", true, false)]
    [Category("DDL", true, false)]

    public class SqlAlterSynonym : SqlAlterStatement, ISqlCodeUnit
    {
        #region IScriptElement
        public string CodeUnitCategory => "SYNONYM";

        /// <summary>
        /// Overrides the base method, so calls through a SqlAlterStatement reference return
        /// ElementKind.AlterSynonym.
        /// </summary>
        public override ElementKind GetElementKind() => ElementKind.AlterSynonym;

        #endregion

        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Synonym;
        /// <summary>
        /// Unlike IndexName in SqlAlterIndex, this is a plain required reference that is checked
        /// for null when the node is constructed.
        /// </summary>
        public readonly SqlName SynonymName;
        public readonly ISqlAlterStatementAction Action;
        public const string NodeName = "AlterSynonym";

        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this constant as its Key, and it differs from the one
        /// SqlAlterIndex uses.
        /// </summary>
        private const long uniqueKey = 639276723485141974L;


        #region Constructors

        /// <summary>
        /// The check runs in the chained call's argument list, before the base constructor. It
        /// either throws or returns true, so alter always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterSynonym(SqlKeyword alter, SqlKeyword synonym, SqlName synonymName, ISqlAlterStatementAction action)
            : this(MemberValidation(alter, synonym, synonymName, action) ? alter : default, synonym, synonymName, action, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword synonym, SqlName synonymName, ISqlAlterStatementAction action)
        {
            // Nulls are reported in the order Alter, Synonym, SynonymName, Action, and only the
            // first one is named; for example, if only SynonymName and Action are null, the
            // exception names SynonymName.
            string memberName = alter == null ? "Alter" :
                            synonym == null ? "Synonym" :
                            synonymName == null ? "SynonymName" :
                            action == null ? "Action" : null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "SqlAlterSynonym must not contain null members.");

            return true;
        }

        /// <summary>
        /// This assigns the children without any check, and __filler only separates this signature
        /// from the internal one. The Serializer relies on it, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterSynonym(SqlKeyword alter, SqlKeyword synonym, SqlName synonymName, ISqlAlterStatementAction action, int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.Synonym = synonym;
            this.SynonymName = synonymName;
            this.Action = action;
        }

        /// <summary>
        /// This validates first and then marks the located node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterSynonym(SqlKeyword alter, SqlKeyword synonym, SqlName synonymName, ISqlAlterStatementAction action,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, synonym, synonymName, action) ? alter : default, synonym, synonymName, action)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlAlterSynonym(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword synonym, SqlName synonymName, ISqlAlterStatementAction action)
            : base(ref locationInfo, false)
        {
                    this.Alter = alter;
                    this.Synonym = synonym;
                    this.SynonymName = synonymName;
                    this.Action = action;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterSynonym(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this for error nodes made from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterSynonym(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// This always passes isError true, and NodeFactory uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterSynonym(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlAlterSynonym(PlainAtom node)
            : base(node)
        { }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.AlterSynonym; }
        }

        /// <summary>
        /// Slots 0 to 3 follow the serializer's write order and the count from SlotCount; an index
        /// outside that range throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Alter);

                case 1:
                    return slot.Fill(this.Synonym);

                case 2:
                    return slot.Fill(this.SynonymName);

                case 3:
                    return slot.Fill(this.Action);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        #region Builder and factory

        #region Factories

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterSynonym, Builder> Factory
        {
            get
            {
                // The factory is built on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Factory class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterSynonym, Builder>
        {
            protected override SqlAlterSynonym CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterSynonym(ref location);
            }

            protected override SqlAlterSynonym CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterSynonym(text);
            }

            public override Builder CreateBuilder(SqlAlterSynonym node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #endregion

        #region Copy method

        /// <summary>
        /// Null arguments keep this node's values, so Copy can change the name or the action but
        /// never clear them, and the Alter and Synonym keywords always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterSynonym Copy(SqlName synonymName = null, ISqlAlterStatementAction action = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterSynonym copiedElement = SqlEmit.Instance.CreateAlterSynonym(this.Alter, this.Synonym, synonymName ?? this.SynonymName, action ?? this.Action);

            TrackCopy(copiedElement, trackerTokenSource);
            return copiedElement;
        }

        #endregion Copy method

        #region Serialization
        /// <summary>
        /// The Export attribute registers the class with MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAlterSynonym>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlAlterSynonym node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Synonym);
                ctx.Write(node.SynonymName);
                ctx.Write(node.Action);
            }

            /// <summary>
            /// This reads children in WriteChildren's order and calls the unchecked constructor, so
            /// changing one order without the other would put children in the wrong fields.
            /// </summary>
            protected override SqlAlterSynonym CreateObject(SerializerContext ctx)
            {
                return new SqlAlterSynonym(
                (SqlKeyword)ctx.Read()
                , (SqlKeyword)ctx.Read()
                , (SqlName)ctx.Read()
                , (ISqlAlterStatementAction)ctx.Read()
                , 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterSynonym>
        {
            private BaseBuilder.Member<SqlName> synonymName;
            private BaseBuilder.Member<ISqlAlterStatementAction> action;

            /// <summary>
            /// Both the name and the action are copied from the origin unconditionally; the
            /// keywords are never held by the builder.
            /// </summary>
            public Builder(SqlAlterSynonym origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    synonymName.Value = origin.SynonymName;
                    action.Value = origin.Action;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.AlterSynonym; }
            }

            public SqlName SynonymName
            {
                get { return synonymName.Value; }
                // The name is required here, so null is rejected at assignment, unlike the
                // optional index name in SqlAlterIndex.
                set { synonymName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SynonymName value can't be null."), this); }
            }

            public TBuilder GetSynonymNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref synonymName);
            }

            public void SetSynonymNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                synonymName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetSynonymNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.synonymName);
            }

            public ISqlAlterStatementAction Action
            {
                get { return action.Value; }
                set { action.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Action value can't be null."), this); }
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlAlterStatementAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlAlterStatementAction, TNode, TBuilder>(factory, ref action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlAlterStatementAction
            {
                action.SetBuilder((IAstBuilder<ISqlAlterStatementAction>)builder, this);
            }

            public MemberProxy<ISqlAlterStatementAction> GetActionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, ISqlAlterStatementAction>(this, builder => ref builder.action);
            }

            protected override SqlAlterSynonym BuildImpl()
            {
                // With an origin, Copy keeps the origin's keywords; the builder's current name and
                // action are passed, and Copy falls back to the origin's own values wherever these
                // are null.
                if (Origin != null)
                    return Origin.Copy(synonymName.GetValue(), action.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, SqlEmit receives the name first and the action second,
                    // along with the builder's Comments; an ArgumentNullException is rethrown as
                    // the builder's missing-member exception.
                    return SqlEmit.Instance.AlterSynonym(synonymName.GetValue(), action.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #endregion // Builder and factory

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the keywords, name and action in slot order, and a new
            // node is built from the results.
            return SqlEmit.Instance.CreateAlterSynonym(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Synonym), ctx.Apply<SqlName>(SynonymName), ctx.Apply<ISqlAlterStatementAction>(Action));
        }
    } // class SqlAlterSynonym
} // namespace
