/*
 * Represents the UPDATE event of a trigger in the SQL syntax tree: a required UPDATE keyword
 * followed by an optional column list held in an Option. The validating constructors check only
 * the keyword and pass the column list through as given. GetSlot, the Serializer and Builder treat
 * the column list as possibly absent and hand filling, writing and reading of it to Option.
 * Builder edits only the column list, either as a finished node or through a nested builder. It
 * builds through Copy when it has an origin and through SqlEmit otherwise.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlUpdateTriggerEvent : SqlTriggerEvent
    {
        public readonly SqlKeyword Update;
        /// <summary>
        /// Holds no value when the trigger names no columns; the code here always goes through the
        /// Option rather than reading a node directly.
        /// </summary>
        public readonly Option<SqlOfColumns> OfColumns;
        public new const string NodeName = "UpdateTriggerEvent";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type to the serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723486525552L;

        [ExcludeFromCodeCoverage]
        internal SqlUpdateTriggerEvent(SqlKeyword update, Option<SqlOfColumns> ofColumns)
            : this(MemberValidation(update) ? update : default(SqlKeyword), ofColumns, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword update)
        {
            string name = update is null ? "Update" : null;
            if (!(name is null))
            {
                throw new ArgumentNullException(name, "SqlUpdateTriggerEvent must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without validation. The __filler argument keeps this overload apart
        /// from the validating internal constructor, which has the same leading parameters, and
        /// Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTriggerEvent(SqlKeyword update, Option<SqlOfColumns> ofColumns, int __filler)
            : base(0)
        {
            Update = update;
            OfColumns = ofColumns;
        }

        [ExcludeFromCodeCoverage]
        internal SqlUpdateTriggerEvent(SqlKeyword update, Option<SqlOfColumns> ofColumns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(update) ? update : default(SqlKeyword), ofColumns)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateTriggerEvent(ref LocationInfo locationInfo, SqlKeyword update, Option<SqlOfColumns> ofColumns)
            : base(ref locationInfo, false)
        {
            Update = update;
            OfColumns = ofColumns;
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateTriggerEvent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateTriggerEvent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructors used by NodeFactory leave Update null and OfColumns at the
        /// default value of its type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateTriggerEvent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateTriggerEvent(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.UpdateTriggerEvent;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Update);
                case 1:
                    // Index 1 is valid whether or not a column list is present; how an absent
                    // value fills the slot is left to Option.
                    return OfColumns.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlUpdateTriggerEvent, Builder> Factory
        {
            get
            {
                return (factory) ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// ofColumns is nullable so that null can mean keep the current list. Any non-null Option
        /// passed in replaces it as is, including one that holds no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdateTriggerEvent Copy(Option<SqlOfColumns>? ofColumns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateUpdateTriggerEvent(Update, ofColumns ?? OfColumns);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the keyword and to the Option as a whole.
            return SqlEmit.Instance.CreateUpdateTriggerEvent(ctx.Apply(Update), ctx.Apply(OfColumns));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdateTriggerEvent, Builder>
        {
            protected override SqlUpdateTriggerEvent CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdateTriggerEvent(ref location);
            }

            protected override SqlUpdateTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdateTriggerEvent(text);
            }

            public override Builder CreateBuilder(SqlUpdateTriggerEvent node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlUpdateTriggerEvent>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlUpdateTriggerEvent node, SerializerContext ctx)
            {
                ctx.Write(node.Update);
                // The Option writes itself after the keyword, and Option.Read in CreateObject must
                // consume exactly what it wrote, in the same position.
                node.OfColumns.Serialize(ctx);
            }

            protected override SqlUpdateTriggerEvent CreateObject(SerializerContext ctx)
            {
                var param0 = (SqlKeyword)ctx.Read();
                var param1 = Option<SqlOfColumns>.Read(ctx);
                return new SqlUpdateTriggerEvent(param0, param1, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUpdateTriggerEvent>
        {
            /// <summary>
            /// Holds either a finished SqlOfColumns in Value or a nested builder. Unlike the array
            /// builder, the setter has no null check, so null can be assigned.
            /// </summary>
            Member<SqlOfColumns> ofColumns;

            public Builder(SqlUpdateTriggerEvent origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copied only when present, so for an origin without columns the member stays
                    // unset.
                    if (origin.OfColumns.HasValue)
                    {
                        ofColumns.Value = origin.OfColumns.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.UpdateTriggerEvent;
            public SqlOfColumns OfColumns { get { return ofColumns.Value; } set { ofColumns.SetValue(value, this); } }
            public TBuilder GetOfColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOfColumns where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref ofColumns); }
            /// <summary>
            /// Shortcut that passes the shared SqlOfColumns.Factory.
            /// </summary>
            public SqlOfColumns.Builder GetOfColumnsBuilder() { return GetOfColumnsBuilder(SqlOfColumns.Factory); }
            public void SetOfColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOfColumns { ofColumns.SetBuilder(builder, this); }
            public MemberProxy<SqlOfColumns> GetOfColumnsSlot() { return CreateMemberProxy(this, _1 => ref _1.ofColumns); }

            protected override SqlUpdateTriggerEvent BuildImpl()
            {
                // A nested builder, if one is set, wins over a directly assigned value. The result
                // is wrapped with Option.New, and Copy keeps the origin's UPDATE keyword.
                if (Origin != null)
                    return Origin.Copy(Option.New(((IBuilder<SqlOfColumns>)ofColumns.Builder)?.Build() ?? ofColumns.Value), CopyTrackerToken);
                try
                {
                    // Without an origin, SqlEmit builds the node from the resolved column list and
                    // the collected Comments. An ArgumentNullException it throws is rethrown as
                    // the builder's missing-member exception.
                    return SqlEmit.Instance.UpdateTriggerEvent(((IBuilder<SqlOfColumns>)ofColumns.Builder)?.Build() ?? ofColumns.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
