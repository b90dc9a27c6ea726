/*
 * Defines the syntax node for a Databricks SQL magic command, made of a percentage punctuator, a
 * name and a text unit. Public entry points check that no member is null before chaining to
 * constructors that store the unit, and the base class holds the percentage and name. The node
 * exposes its three children as slots in a fixed order, and the serializer writes and reads them
 * in that same order. A node can be copied, rewritten through a replacer context, or rebuilt from
 * a mutable builder that either copies an origin node or asks DbxEmit for a fresh one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static System.Collections.Immutable.ImmutableInterlocked;
using being = Snowflake.SnowConvert.Databricks.AST.DbxMagicSqlCommand;
using being_builder = Snowflake.SnowConvert.Databricks.AST.DbxMagicSqlCommand.Builder;

namespace Snowflake.SnowConvert.Databricks.AST
{
    public class DbxMagicSqlCommand : DbxMagicCommandBase
    {
        public readonly DbxText Unit;

        public const string NodeName = "MagicSqlCommand";

        static Factory536 factory;
        /// <summary>
        /// Returned as the serializer delegate's Key for this node type.
        /// </summary>
        private const long uniqueKey = 638309937992743740;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// percentage. This runs the null checks inside the constructor chain, before any field is
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicSqlCommand(DbxPunctuator percentage, DbxName name, DbxText unit) : this(MemberValidation(percentage, name, unit) ? percentage : null, name, unit, 0) { }

        /// <summary>
        /// Checks Percentage, then Name, then Unit, and reports only the first null one. For
        /// example, with name and unit both null, the exception names Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DbxPunctuator percentage, DbxName name, DbxText unit) { string pname = percentage is null ? "Percentage" : name is null ? "Name" : unit is null ? "Unit" : null; if (pname != null) throw new ArgumentNullException(pname, "DbxMagicSqlCommand must not contain null members."); return true; }

        /// <summary>
        /// Does no null checks. Both the serializer and the validating constructor land on this
        /// overload, and the int parameter only separates it from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxMagicSqlCommand(DbxPunctuator percentage, DbxName name, DbxText unit, int __filler) : base(percentage, name, 0)
        {
            Unit = unit;
        }

        [ExcludeFromCodeCoverage]
        internal DbxMagicSqlCommand(DbxPunctuator percentage, DbxName name, DbxText unit, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(percentage, name, unit) ? percentage : null, name, unit) { }

        [ExcludeFromCodeCoverage]
        protected DbxMagicSqlCommand(ref LocationInfo locationInfo, DbxPunctuator percentage, DbxName name, DbxText unit) : base(ref locationInfo, percentage, name)
        {
            Unit = unit;
        }

        /// <summary>
        /// The error-node constructors never assign Unit, so it stays null on those nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxMagicSqlCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DbxMagicSqlCommand(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DbxMagicSqlCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicSqlCommand(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.MagicSqlCommand;

        /// <summary>
        /// Slot order is 0 Percentage, 1 Name, 2 Unit. This matches SlotCount and the serializer's
        /// write order, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Percentage);
                case 1: return slot.Fill(Name);
                case 2: return slot.Fill(Unit);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DbxMagicSqlCommand, being_builder> Factory => factory ?? (factory = new Factory536());

        /// <summary>
        /// Only the name can be swapped through the base hook, and the unit is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override DbxMagicCommandBase CopyMagicCommandBase(DbxName name, ICopyTrackerTokenSource trackerTokenSource) => Copy(name, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// A null argument means keep the current child, so a child cannot be cleared this way, and
        /// the percentage is always reused. The new node is built through DbxEmit and then
        /// registered with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicSqlCommand Copy(DbxName name = null, DbxText unit = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = DbxEmit.Instance.CreateMagicSqlCommand(Percentage, name is null ? Name : name, unit is null ? Unit : unit);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Each of the three children is passed through ctx.Apply in slot order, and a new node is
        /// emitted from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DbxEmit.Instance.CreateMagicSqlCommand(ctx.Apply(Percentage), ctx.Apply(Name), ctx.Apply(Unit));
        }

        [ExcludeFromCodeCoverage]
        class Factory536 : Factory<DbxMagicSqlCommand, being_builder>
        {
            protected override DbxMagicSqlCommand CreateErrorNode(ref LocationInfo location)
            {
                return new DbxMagicSqlCommand(ref location);
            }

            protected override DbxMagicSqlCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxMagicSqlCommand(text);
            }

            public override being_builder CreateBuilder(DbxMagicSqlCommand node)
            {
                return new being_builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DbxMagicSqlCommand>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(DbxMagicSqlCommand node, SerializerContext ctx)
            {
                ctx.Write(node.Percentage);
                ctx.Write(node.Name);
                ctx.Write(node.Unit);
            }
            /// <summary>
            /// Reads the three children in the same order WriteChildren wrote them and uses the
            /// overload that does no null checks.
            /// </summary>
            protected override DbxMagicSqlCommand CreateObject(SerializerContext ctx)
            {
                return new DbxMagicSqlCommand
                (
                    (DbxPunctuator)ctx.Read(),
                    (DbxName)ctx.Read(),
                    (DbxText)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Mutable staging for a new or changed node. It holds only a name and a unit and has no
        /// percentage member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxMagicSqlCommand>
        {
            DbxName name;
            DbxText unit;

            public Builder(DbxMagicSqlCommand origin = null) : base(origin)
            {
                if (origin is object)
                {
                    name = origin.Name;
                    unit = origin.Unit;
                }
            }
            public override int TypeId => DbxConstants.MagicSqlCommand;

            public DbxName Name
            {
                get => name;
                set
                {
                    // Null is refused only when building from scratch. With an origin, a null here
                    // later means keep the origin's value when Copy runs.
                    if (Origin is null && value is null) throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }

            public DbxText Unit
            {
                get => unit;
                set
                {
                    if (Origin is null && value is null) throw new ArgumentNullException(nameof(value), "Unit value can't be null.");
                    unit = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder copies it and keeps any member left null. Without one,
            /// it emits a new node with the builder's comments, and an ArgumentNullException for a
            /// missing member is rethrown as the result of GetMissingMemberException.
            /// </summary>
            protected override DbxMagicSqlCommand BuildImpl()
            {
                if (Origin is object)
                    return Origin.Copy(name: name, unit: unit, trackerTokenSource: CopyTrackerToken);
                try
                {
                    return DbxEmit.Instance.MagicSqlCommand(name: name, unit: unit, comments: Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }
    }
}
