/*
 * Represents a parsed DROP VIEW statement as an immutable node. It holds the DROP and VIEW
 * keywords, an optional IF EXISTS clause, a comma-separated list of view names and an optional
 * drop behavior. Nodes come from constructors that check the required members, from error
 * constructors for unparsable input, from Copy and Replace (which go through SqlEmit), and from
 * the Serializer on reading. The five children appear in one fixed order in GetSlot, WriteChildren
 * and CreateObject, so these three must change together. The nested Builder keeps editable copies
 * of the optional members and the names, and BuildImpl turns them back into a node, copying an
 * origin node when it has one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    // ===============================================================
    // AST for DROP VIEW Statement
    // -----------------------------------------------------------------
    // Elements
    //   - DropViewStatement
    //
    // Grammar
    //   DROP VIEW <view names> <drop behavior>
    //   DROP VIEW IF EXISTS <view_names> <drop_behavior>
    // ===============================================================
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("DROP VIEW", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL", true, false)]
    public class SqlDropViewStatement : SqlDropStatement, ISqlCodeUnit
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword View;
        public readonly Option<SqlIfNotExists> IfExists;
        /// <summary>
        /// Names are kept together with their comma separators; GetObjectNames exposes this
        /// sequence as the set of dropped objects.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> ViewNames;
        public readonly Option<SqlDropBehavior> DropBehavior;

        public const string NodeName = "DropViewStatement";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486024326L;

        public string CodeUnitCategory => "VIEW";

        /// <summary>
        /// Returns the node's own name sequence rather than a new collection, so every listed view
        /// is reported in source order.
        /// </summary>
        public override IEnumerable<ISqlName> GetObjectNames()
        {
            return this.ViewNames;
        }
        
        public override ElementKind GetElementKind()
        {
            return ElementKind.DropView;
        }

        /// <summary>
        /// True only when the optional IF EXISTS clause was present in the statement.
        /// </summary>
        public override bool HasIfExists => this.IfExists.HasValue;

        /// <summary>
        /// Validating entry point: MemberValidation runs inside the chained-constructor arguments
        /// because no statement may run before this(...). It either throws or returns true, so drop
        /// passes through unchanged. The trailing 0 selects the non-validating overload. IfExists
        /// and DropBehavior are Options and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropViewStatement(SqlKeyword drop, SqlKeyword view, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> viewNames, Option<SqlDropBehavior> dropBehavior)
            : this(MemberValidation(drop, view, viewNames) ? drop : null, view, ifExists, viewNames, dropBehavior, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword view, Sequence<SqlName, SqlComma> viewNames)
        {
            string missingMember = drop is null ? "Drop"
                : view is null ? "View"
                : viewNames is null ? "ViewNames"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlDropViewStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating overload; the unused int only sets its signature apart from the
        /// validating one. The Serializer calls it directly, so deserialized nodes skip the null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropViewStatement(SqlKeyword drop, SqlKeyword view, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> viewNames, Option<SqlDropBehavior> dropBehavior, int __filler)
            : base(0)
        {
            Drop = drop;
            View = view;
            IfExists = ifExists;
            ViewNames = viewNames;
            DropBehavior = dropBehavior;
        }

        /// <summary>
        /// Location-carrying form of the validating constructor; it forwards to the ref-first
        /// overload, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropViewStatement(SqlKeyword drop, SqlKeyword view, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> viewNames, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, view, viewNames) ? drop : null, view, ifExists, viewNames, dropBehavior)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropViewStatement(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword view, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> viewNames, Option<SqlDropBehavior> dropBehavior)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            View = view;
            IfExists = ifExists;
            ViewNames = viewNames;
            DropBehavior = dropBehavior;
        }

        /// <summary>
        /// Creates a node with no children assigned, marked as an error or not by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropViewStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from the raw text that could not be parsed; the factory uses it through
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropViewStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a source location; always passes isError true and leaves every child
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropViewStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropViewStatement(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropViewStatement;

        /// <summary>
        /// Maps child index to child in source order: 0 DROP, 1 VIEW, 2 IF EXISTS, 3 names, 4 drop
        /// behavior. Option and Sequence members fill the slot themselves, so an absent optional
        /// clause is handled inside Option.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Drop);
                case 1:
                    return slot.Fill((Atom)View);
                case 2:
                    return IfExists.Fill(ref slot);
                case 3:
                    return ViewNames.Fill(ref slot);
                case 4:
                    return DropBehavior.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; indices from 0 up to SlotCount minus one are
        /// valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// The factory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropViewStatement, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// An argument left at its default keeps this node's value, while an explicit Option, empty
        /// or not, replaces it. The nullable wrapper is what tells "not given" apart from "clear".
        /// Drop and View always come from this node, and viewNames can be replaced but not removed.
        /// The new node is made by SqlEmit, then registered with TrackCopy under the given token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropViewStatement Copy(Option<SqlIfNotExists>? ifExists = default, Sequence<SqlName, SqlComma> viewNames = null, Option<SqlDropBehavior>? dropBehavior = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDropViewStatement copy = SqlEmit.Instance.CreateDropViewStatement(
                Drop,
                View,
                ifExists ?? IfExists,
                viewNames ?? ViewNames,
                dropBehavior ?? DropBehavior);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Returns a new node whose five children, keywords included, have each been passed
            // through ctx.Apply.
            return SqlEmit.Instance.CreateDropViewStatement(
                ctx.Apply<SqlKeyword>(Drop),
                ctx.Apply<SqlKeyword>(View),
                ctx.Apply<SqlIfNotExists>(IfExists),
                ctx.Apply<SqlName, SqlComma>(ViewNames),
                ctx.Apply<SqlDropBehavior>(DropBehavior));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropViewStatement, Builder>
        {
            protected override SqlDropViewStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropViewStatement(ref location);
            }

            protected override SqlDropViewStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropViewStatement(text);
            }

            public override Builder CreateBuilder(SqlDropViewStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDropViewStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlDropViewStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Drop);
                ctx.Write<SqlKeyword>(node.View);
                node.IfExists.Serialize(ctx);
                node.ViewNames.Serialize(ctx);
                node.DropBehavior.Serialize(ctx);
            }

            protected override SqlDropViewStatement CreateObject(SerializerContext ctx)
            {
                // Reads children in the exact order WriteChildren wrote them; the first two
                // entries are cast to keywords.
                var drop = (SqlKeyword)ctx.Read();
                var view = (SqlKeyword)ctx.Read();
                var ifExists = Option<SqlIfNotExists>.Read(ctx);
                var viewNames = Sequence<SqlName, SqlComma>.Read(ctx);
                var dropBehavior = Option<SqlDropBehavior>.Read(ctx);
                return new SqlDropViewStatement(drop, view, ifExists, viewNames, dropBehavior, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropViewStatement>
        {
            private BaseBuilder.Member<SqlIfNotExists> ifExists;
            private Sequence<SqlName, SqlComma> viewNames;
            /// <summary>
            /// Lazily created editor over viewNames; when present, its built result takes priority
            /// over viewNames in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> viewNamesBuilder;
            private BaseBuilder.Member<SqlDropBehavior> dropBehavior;

            public Builder(SqlDropViewStatement origin = null)
                : base(origin)
            {
                // Optional members are copied only when present, so an absent clause leaves its
                // member unset.
                if (origin is not null)
                {
                    if (origin.IfExists.HasValue)
                    {
                        ifExists.Value = origin.IfExists.Value;
                    }
                    viewNames = origin.ViewNames;
                    if (origin.DropBehavior.HasValue)
                    {
                        dropBehavior.Value = origin.DropBehavior.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.DropViewStatement;

            public SqlIfNotExists IfExists
            {
                get => ifExists.Value;
                set => ifExists.SetValue(value, this);
            }

            /// <summary>
            /// Passes the member by reference so the base can store the nested builder in it; at
            /// build time that builder's result wins over IfExists.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                // Attaches an existing builder, cast to the member's base node type, and marks
                // this builder through the member.
                ifExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field
                // rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }

            public SequenceBuilder<SqlName, SqlComma> ViewNamesBuilder =>
                viewNamesBuilder ??= CreateSequenceBuilder<SqlName, SqlComma>(viewNames);

            public Sequence<SqlName, SqlComma> ViewNames
            {
                get => viewNames;
                set
                {
                    // Clearing viewNamesBuilder is needed because BuildImpl prefers its result
                    // over viewNames; a leftover builder would overwrite the value just set.
                    // SetModified is called by hand because this field is not a Member.
                    viewNames = value;
                    SetModified();
                    viewNamesBuilder = null;
                }
            }

            public SqlDropBehavior DropBehavior
            {
                get => dropBehavior.Value;
                set => dropBehavior.SetValue(value, this);
            }

            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDropBehavior
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same mechanism as GetIfExistsBuilder, applied to the drop behavior member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref dropBehavior);
            }

            public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDropBehavior
            {
                dropBehavior.SetBuilder((IAstBuilder<SqlDropBehavior>)builder, this);
            }

            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDropBehavior>(this, builder => ref builder.dropBehavior);
            }

            /// <summary>
            /// For each member, a nested builder's result wins over the stored value.
            /// </summary>
            protected override SqlDropViewStatement BuildImpl()
            {
                // With an origin, the built options are wrapped with Option.New, so Copy takes IF
                // EXISTS and drop behavior from the builder, which started from the origin's
                // values; DROP and VIEW stay the origin's.
                if (Origin is not null)
                {
                    SqlIfNotExists builtIfExists = ((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value;
                    Sequence<SqlName, SqlComma> builtViewNames = ((BaseBuilder<Sequence<SqlName, SqlComma>>)viewNamesBuilder)?.Build() ?? viewNames;
                    SqlDropBehavior builtDropBehavior = ((IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value;
                    return Origin.Copy(Option.New(builtIfExists), builtViewNames, Option.New(builtDropBehavior), CopyTrackerToken);
                }
                // Without an origin, the node is made by SqlEmit from the members and the
                // builder's Comments.
                try
                {
                    SqlIfNotExists builtIfExists = ((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value;
                    Sequence<SqlName, SqlComma> builtViewNames = ((BaseBuilder<Sequence<SqlName, SqlComma>>)viewNamesBuilder)?.Build() ?? viewNames;
                    SqlDropBehavior builtDropBehavior = ((IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value;
                    return SqlEmit.Instance.DropViewStatement(builtIfExists, builtViewNames, builtDropBehavior, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException raised for a missing member is turned into the base
                    // builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
