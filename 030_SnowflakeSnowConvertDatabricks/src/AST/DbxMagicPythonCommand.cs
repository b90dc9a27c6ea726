/*
 * Models a Databricks notebook magic command whose body is a Python program, as a syntax-tree node
 * with three children: a percentage punctuator, a name and a PyProgram unit. Internal constructors
 * reject null members before delegating to protected constructors that assign the fields. The
 * nested Builder either edits an existing node through Copy or assembles a new one through
 * DbxEmit. The factory supplies error nodes and builders. The serializer writes and reads the
 * children in the same order that GetSlot exposes them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using MefSerializer = Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Databricks.AST.DbxMagicPythonCommand>;

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// Databricks magic specialized command that contains python code block.
    /// </summary>
    public class DbxMagicPythonCommand : DbxMagicCommandBase
    {
        /// <summary> Gets the Unit value. </summary>
        public readonly PyProgram Unit;

        /// <summary> The name of this node. </summary>
        public const string NodeName = "MagicPythonCommand";

        /// <summary>
        /// Created on the first read of Factory and cached for every later read.
        /// </summary>
        private static Factory534 factory;
        /// <summary>
        /// Returned as Serializer.Key to tag serialized records of this node type.
        /// </summary>
        private const long uniqueKey = 638309937992739310L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so it executes before the delegated
        /// constructor. It either throws or returns true, so percentage is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicPythonCommand(DbxPunctuator percentage, DbxName name, PyProgram unit)
          : this(MemberValidation(percentage, name, unit) ? percentage : null, name, unit, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DbxPunctuator percentage, DbxName name, PyProgram unit)
        {
            // Only the first null member is reported, checked in the order Percentage, Name, Unit.
            // For example, with name and unit both null, the exception's parameter name is "Name".
            string str = percentage == null ? "Percentage" : (name == null ? "Name" : (unit == null ? "Unit" : null));
            if (str != null)
                throw new ArgumentNullException(str, "DbxMagicPythonCommand must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter keeps this overload apart from the validating one with the same
        /// three members. It assigns without any null check, and the serializer's CreateObject
        /// calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonCommand(DbxPunctuator percentage, DbxName name, PyProgram unit, int __filler)
          : base(percentage, name, 0)
        {
            this.Unit = unit;
        }

        /// <summary>
        /// Applies the same null validation as the first constructor, then keeps the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicPythonCommand(DbxPunctuator percentage, DbxName name, PyProgram unit, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(percentage, name, unit) ? percentage : null, name, unit)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonCommand(ref LocationInfo locationInfo, DbxPunctuator percentage, DbxName name, PyProgram unit)
          : base(ref locationInfo, percentage, name)
        {
            this.Unit = unit;
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonCommand(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by the factory; Unit is never assigned and stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicPythonCommand(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone: isError is passed as true and Unit stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicPythonCommand(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonCommand(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.MagicPythonCommand;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Children are exposed by index in the order Percentage, Name, Unit, so indexes 0 to 2
            // are valid and anything else throws.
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
        /// Must match the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<DbxMagicPythonCommand, Builder> Factory => factory ?? (factory = new Factory534());

        [ExcludeFromCodeCoverage]
        protected override DbxMagicCommandBase CopyMagicCommandBase(DbxName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for unit makes Copy keep this node's Unit, so only the name can change
            // here.
            return this.Copy(name, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public DbxMagicPythonCommand Copy(DbxName name = null, PyProgram unit = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments fall back to this node's values. Percentage is always taken from this
            // node, so a copy keeps the same punctuator.
            DbxMagicPythonCommand node = DbxEmit.Instance.CreateMagicPythonCommand(this.Percentage, name == null ? this.Name : name, unit ?? this.Unit);
            // Links the new node to this one through the optional token source, so the copy can be
            // traced back.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children goes through the replacer context, and a new node is
            // emitted from the results.
            return DbxEmit.Instance.CreateMagicPythonCommand(ctx.Apply<DbxPunctuator>(this.Percentage), ctx.Apply<DbxName>(this.Name), ctx.Apply<PyProgram>(this.Unit));
        }

        [ExcludeFromCodeCoverage]
        private class Factory534 : Factory<DbxMagicPythonCommand, Builder>
        {
            /// <summary>
            /// Both error-node overloads produce nodes whose Unit is null.
            /// </summary>
            protected override DbxMagicPythonCommand CreateErrorNode(ref LocationInfo location)
            {
                return new DbxMagicPythonCommand(ref location);
            }

            protected override DbxMagicPythonCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxMagicPythonCommand(text);
            }

            public override Builder CreateBuilder(DbxMagicPythonCommand node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : MefSerializer
        {
            public override long Key => DbxMagicPythonCommand.uniqueKey;

            protected override void WriteChildren(DbxMagicPythonCommand node, SerializerContext ctx)
            {
                // The write order Percentage, Name, Unit must stay in step with the read order in
                // CreateObject.
                ctx.Write<DbxPunctuator>(node.Percentage);
                ctx.Write<DbxName>(node.Name);
                ctx.Write<PyProgram>(node.Unit);
            }

            protected override DbxMagicPythonCommand CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls follow the write
                // order. The filler overload skips the null checks.
                return new DbxMagicPythonCommand((DbxPunctuator) ctx.Read(), (DbxName) ctx.Read(), (PyProgram) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxMagicPythonCommand>
        {
            private DbxName name;
            /// <summary>
            /// Holds either a finished PyProgram or a nested builder for one; BuildImpl prefers the
            /// builder's result when one is set.
            /// </summary>
            private BaseBuilder.Member<PyProgram> unit;

            public Builder(DbxMagicPythonCommand origin = null)
              : base(origin)
            {
                // Without an origin, both members stay unset until assigned, and BuildImpl reports
                // a missing one when building.
                if (origin == null)
                    return;
                this.name = origin.Name;
                this.unit.Value = origin.Unit;
            }

            public override int TypeId => DbxConstants.MagicPythonCommand;

            public DbxName Name
            {
                get => this.name;
                set
                {
                    // Null is allowed only when editing an existing node, where Copy then keeps
                    // the origin's name. For a new node, null throws at once.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof (value), "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            public PyProgram Unit
            {
                get => this.unit.Value;
                // Unlike Name, Unit rejects null even when an origin exists.
                set => this.unit.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Unit value can't be null."), this);
            }

            public TBuilder GetUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyProgram
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the nested builder stored in the unit member, creating one with the
                // given factory if needed. At build time, its result replaces any plain Unit
                // value.
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<PyProgram, TNode, TBuilder>(factory, ref this.unit);
            }

            public Python.AST.PyProgram.Builder GetUnitBuilder()
            {
                return this.GetUnitBuilder<PyProgram, Python.AST.PyProgram.Builder>(PyProgram.Factory);
            }

            public void SetUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyProgram
            {
                this.unit.SetBuilder((IAstBuilder<PyProgram>) builder, this);
            }

            public MemberProxy<PyProgram> GetUnitSlot()
            {
                // The proxy reaches the unit member by reference, so reads and writes through it
                // act on this builder.
                return BaseBuilder.CreateMemberProxy<Builder, PyProgram>(this, builder => ref builder.unit);
            }

            protected override DbxMagicPythonCommand BuildImpl()
            {
                // Editing path: the origin's Percentage is kept, and a null name falls back to the
                // origin's Name.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name, this.unit.Builder?.Build() ?? this.unit.Value, this.CopyTrackerToken);
                try
                {
                    // The new-node path passes no percentage, only the name, the unit and the
                    // collected comments.
                    return DbxEmit.Instance.MagicPythonCommand(this.name, this.unit.Builder?.Build() ?? this.unit.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from a missing member is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
