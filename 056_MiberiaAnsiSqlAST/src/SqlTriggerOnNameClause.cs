/*
 * Represents a trigger's ON clause that names a table or view: an ON keyword, held by the
 * SqlBaseTriggerOnClause base, followed by a name node. Internal constructors reject a null
 * keyword or name before chaining to protected constructors that store them; the serializer and
 * the error factory bypass that check. Copy keeps the keyword and can swap the name, while Replace
 * runs both children through a replacer context. The Builder edits only the name and relies on
 * Origin or SqlEmit.Instance for the rest.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlTriggerOnNameClause : SqlBaseTriggerOnClause
    {
        public readonly SqlName TableOrViewName;
        public const string NodeName = "TriggerOnNameClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486518429L;

        /// <summary>
        /// The ternary forces MemberValidation to run before chaining. It throws on the first null
        /// member, so the null branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTriggerOnNameClause(SqlKeyword on, SqlName tableOrViewName)
            : this(MemberValidation(on, tableOrViewName) ? on : null, tableOrViewName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlName tableOrViewName)
        {
            // Checks run in order, On and then TableOrViewName, and only the first missing member
            // is named; with both null, ParamName is "On".
            string missingMember = on is null ? "On"
                : tableOrViewName is null ? "TableOrViewName"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlTriggerOnNameClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload. It stores both children without checks,
        /// and it is the path the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTriggerOnNameClause(SqlKeyword on, SqlName tableOrViewName, int __filler)
            : base(on, 0)
        {
            TableOrViewName = tableOrViewName;
        }

        [ExcludeFromCodeCoverage]
        internal SqlTriggerOnNameClause(SqlKeyword on, SqlName tableOrViewName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, tableOrViewName) ? on : null, tableOrViewName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerOnNameClause(ref LocationInfo locationInfo, SqlKeyword on, SqlName tableOrViewName)
            : base(ref locationInfo, on)
        {
            TableOrViewName = tableOrViewName;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerOnNameClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTriggerOnNameClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location: isError is fixed to true and TableOrViewName is left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTriggerOnNameClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerOnNameClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TriggerOnNameClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword as an atom and slot 1 is the name as a compound, the same
            // order the serializer writes. Any index other than 0 or 1 throws, in line with
            // SlotCount of 2.
            if (index == 0)
            {
                return slot.Fill((Atom)On);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)TableOrViewName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlTriggerOnNameClause, Builder> Factory
        {
            // Built on first access and kept in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lets code that holds only the base clause type copy this node; passing null keeps the
        /// current name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBaseTriggerOnClause CopyBaseTriggerOnClause(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, trackerTokenSource);
        }

        /// <summary>
        /// Only the name can be replaced; the existing On keyword is reused as is, and null for
        /// tableOrViewName keeps the current name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggerOnNameClause Copy(SqlName tableOrViewName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlTriggerOnNameClause copy = SqlEmit.Instance.CreateTriggerOnNameClause(On, tableOrViewName ?? TableOrViewName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both the keyword and the name go through the replacer context, so unlike Copy this
            // can change the keyword as well.
            return SqlEmit.Instance.CreateTriggerOnNameClause(ctx.Apply<SqlKeyword>(On), ctx.Apply<SqlName>(TableOrViewName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlTriggerOnNameClause, Builder>
        {
            protected override SqlTriggerOnNameClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTriggerOnNameClause(ref location);
            }

            protected override SqlTriggerOnNameClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTriggerOnNameClause(text);
            }

            public override Builder CreateBuilder(SqlTriggerOnNameClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTriggerOnNameClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlTriggerOnNameClause node, SerializerContext ctx)
            {
                // Order matters here: CreateObject reads the keyword first and the name second.
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlName>(node.TableOrViewName);
            }

            protected override SqlTriggerOnNameClause CreateObject(SerializerContext ctx)
            {
                return new SqlTriggerOnNameClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTriggerOnNameClause>
        {
            /// <summary>
            /// Tracks the name, which is set either directly or through a child builder by
            /// SetTableOrViewNameBuilder. The ON keyword has no builder member.
            /// </summary>
            private BaseBuilder.Member<SqlName> tableOrViewName;

            public Builder(SqlTriggerOnNameClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Starting from an existing node seeds the name, so an untouched builder
                    // rebuilds with the same name.
                    tableOrViewName.Value = origin.TableOrViewName;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TriggerOnNameClause; }
            }

            public SqlName TableOrViewName
            {
                get { return tableOrViewName.Value; }
                set { tableOrViewName.SetValue(value ?? throw new ArgumentNullException("value", "TableOrViewName value can't be null."), this); }
            }

            public TBuilder GetTableOrViewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so the shared builder code can store a newly created
                // child builder in this builder's field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableOrViewName);
            }

            public void SetTableOrViewNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                tableOrViewName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetTableOrViewNameSlot()
            {
                // The lambda returns the field by reference, letting the proxy read and write the
                // member in place.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableOrViewName);
            }

            protected override SqlTriggerOnNameClause BuildImpl()
            {
                // For an existing node the result is Origin.Copy, which keeps Origin's On keyword.
                // A new node gets only the name and Comments passed to SqlEmit.Instance, and an
                // ArgumentNullException is rewrapped as a missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(tableOrViewName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.TriggerOnNameClause(tableOrViewName.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
