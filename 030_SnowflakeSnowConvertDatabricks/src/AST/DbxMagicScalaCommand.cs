/*
 * Represents a Databricks magic command whose body is Scala code, as a syntax-tree node with a
 * percentage punctuator, a name and an SclUnit unit. Internal constructors check all three members
 * for null first, then pass them to protected constructors that store them. Builder either
 * rebuilds an existing node via Copy or creates a new one via DbxEmit. The factory yields error
 * nodes and builders, and the exported serializer persists the children in the same order GetSlot
 * reports them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using MefSerializer = Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Databricks.AST.DbxMagicScalaCommand>;

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// Databricks magic specialized command that contains scala code block.
    /// </summary>
    public class DbxMagicScalaCommand : DbxMagicCommandBase
    {
        /// <summary> Gets the Unit value. </summary>
        public readonly SclUnit Unit;

        /// <summary> The name of this node. </summary>
        public const string NodeName = "MagicScalaCommand";

        /// <summary>
        /// Filled lazily by the Factory property and reused afterward.
        /// </summary>
        private static Factory535 factory;
        /// <summary>
        /// Exposed as Serializer.Key so records of this node type can be recognized.
        /// </summary>
        private const long uniqueKey = 638309937992742170L;

        /// <summary>
        /// Validation happens in the argument to this(...), before delegation. Since
        /// MemberValidation returns true or throws, percentage always reaches the next constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicScalaCommand(DbxPunctuator percentage, DbxName name, SclUnit unit)
          : this(MemberValidation(percentage, name, unit) ? percentage : null, name, unit, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DbxPunctuator percentage, DbxName name, SclUnit unit)
        {
            // Checks members in the order Percentage, Name, Unit and names only the first null
            // one. For example, a null percentage with a null unit reports "Percentage".
            string str = percentage == null ? "Percentage" : (name == null ? "Name" : (unit == null ? "Unit" : null));
            if (str != null)
                throw new ArgumentNullException(str, "DbxMagicScalaCommand must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter exists only to distinguish this overload from the validating
        /// constructor. No null check happens here, which is what Serializer.CreateObject relies
        /// on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxMagicScalaCommand(
          DbxPunctuator percentage,
          DbxName name,
          SclUnit unit,
          int __filler)
          : base(percentage, name, 0)
        {
            this.Unit = unit;
        }

        /// <summary>
        /// Same checks as the plain validating constructor, plus the supplied source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicScalaCommand(
          DbxPunctuator percentage,
          DbxName name,
          SclUnit unit,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(percentage, name, unit) ? percentage : null, name, unit)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicScalaCommand(
          ref LocationInfo locationInfo,
          DbxPunctuator percentage,
          DbxName name,
          SclUnit unit)
          : base(ref locationInfo, percentage, name)
        {
            this.Unit = unit;
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicScalaCommand(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based error node created by the factory; Unit is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicScalaCommand(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: the base receives isError as true, and Unit is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicScalaCommand(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicScalaCommand(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.MagicScalaCommand;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Percentage, 1 is Name and 2 is Unit; any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Percentage);
                case 1:
                    return slot.Fill((Atom)this.Name);
                case 2:
                    return slot.Fill((ICompound)this.Unit);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<DbxMagicScalaCommand, Builder> Factory => DbxMagicScalaCommand.factory ?? (DbxMagicScalaCommand.factory = new Factory535());

        [ExcludeFromCodeCoverage]
        protected override DbxMagicCommandBase CopyMagicCommandBase(
          DbxName name,
          ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null unit tells Copy to reuse this node's Unit, so only the name may differ.
            return this.Copy(name, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public DbxMagicScalaCommand Copy(
          DbxName name = null,
          SclUnit unit = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null name or unit means keep the current value. Percentage is never replaceable
            // through Copy.
            DbxMagicScalaCommand node = DbxEmit.Instance.CreateMagicScalaCommand(this.Percentage, name == null ? this.Name : name, unit ?? this.Unit);
            // Registers the copy against this node via the optional token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over Percentage, Name and Unit and emits a fresh node from
            // the three results.
            return DbxEmit.Instance.CreateMagicScalaCommand(ctx.Apply<DbxPunctuator>(this.Percentage), ctx.Apply<DbxName>(this.Name), ctx.Apply<SclUnit>(this.Unit));
        }

        [ExcludeFromCodeCoverage]
        private class Factory535 : Factory<DbxMagicScalaCommand, Builder>
        {
            /// <summary>
            /// Error nodes from either overload carry no Unit.
            /// </summary>
            protected override DbxMagicScalaCommand CreateErrorNode(ref LocationInfo location)
            {
                return new DbxMagicScalaCommand(ref location);
            }

            protected override DbxMagicScalaCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxMagicScalaCommand(text);
            }

            public override Builder CreateBuilder(DbxMagicScalaCommand node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : MefSerializer
        {
            public override long Key => DbxMagicScalaCommand.uniqueKey;

            protected override void WriteChildren(
              DbxMagicScalaCommand node,
              SerializerContext ctx)
            {
                // Order here is Percentage, Name, Unit; CreateObject must read in exactly this
                // order.
                ctx.Write<DbxPunctuator>(node.Percentage);
                ctx.Write<DbxName>(node.Name);
                ctx.Write<SclUnit>(node.Unit);
            }

            protected override DbxMagicScalaCommand CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the Read calls match the write order,
                // and the filler constructor bypasses null validation.
                return new DbxMagicScalaCommand((DbxPunctuator) ctx.Read(), (DbxName) ctx.Read(), (SclUnit) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxMagicScalaCommand>
        {
            private DbxName name;
            /// <summary>
            /// Stores either an SclUnit value or a nested builder; when both exist, BuildImpl uses
            /// the builder's output.
            /// </summary>
            private BaseBuilder.Member<SclUnit> unit;

            public Builder(DbxMagicScalaCommand origin = null)
              : base(origin)
            {
                // A builder with no origin starts with both members empty, and a missing one fails
                // only at build time.
                if (origin == null)
                    return;
                this.name = origin.Name;
                this.unit.Value = origin.Unit;
            }

            public override int TypeId => DbxConstants.MagicScalaCommand;

            public DbxName Name
            {
                get => this.name;
                set
                {
                    // Clearing Name is accepted while editing an origin, since Copy then falls
                    // back to the origin's name. A new node must get a non-null name.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof (value), "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            public SclUnit Unit
            {
                get => this.unit.Value;
                // Null always throws here, whether or not an origin exists.
                set => this.unit.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Unit value can't be null."), this);
            }

            public TBuilder GetUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclUnit where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fetches the unit member's nested builder, creating it with the given factory
                // when absent. At build time, its output takes precedence over a plain Unit value.
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SclUnit, TNode, TBuilder>(factory, ref this.unit);
            }

            public SclUnit.Builder GetUnitBuilder()
            {
                return this.GetUnitBuilder<SclUnit, SclUnit.Builder>(SclUnit.Factory);
            }

            public void SetUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclUnit
            {
                this.unit.SetBuilder((IAstBuilder<SclUnit>) builder, this);
            }

            public MemberProxy<SclUnit> GetUnitSlot()
            {
                // Access goes through a reference to the unit member, so edits via the proxy land
                // in this builder.
                return BaseBuilder.CreateMemberProxy<Builder, SclUnit>(this, builder => ref builder.unit);
            }

            protected override DbxMagicScalaCommand BuildImpl()
            {
                // With an origin, Copy keeps its Percentage and substitutes its Name if this.name
                // is null.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name, this.unit.Builder?.Build() ?? this.unit.Value, this.CopyTrackerToken);
                try
                {
                    // Without an origin, no percentage is supplied; only the name, the unit and
                    // the gathered comments are passed.
                    return DbxEmit.Instance.MagicScalaCommand(this.name, this.unit.Builder?.Build() ?? this.unit.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing member raises ArgumentNullException, which
                    // GetMissingMemberException converts before it is thrown.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
