using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Databricks.AST
{
    public class DbxStringPythonElement : DbxElement
    {
        public readonly PyProgram Program;

        public const string NodeName = "StringPythonElement";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringPythonElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DbxStringPythonElement(
            DbxPunctuator quote1
            , PyProgram program
            , DbxPunctuator quote2
        )
        : this(
            MemberValidation(quote1, program, quote2) ? quote1 : null
            , program
            , quote2
            , 0 // Dummy value to differentiate from the public constructor
        )
        {}

        /// <summary>
        /// Validates that none of the members of the <see cref="DbxStringPythonElement"/> class are null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DbxPunctuator quote1, PyProgram program, DbxPunctuator quote2)
        {
            // Null checks run in member order, so when several members are null the exception
            // names the first one: Quote1, then Program, then Quote2.
            string nullMember = (quote1 == null ? nameof(Quote1)
                : (program == null ? nameof(Program)
                : (quote2 == null ? nameof(Quote2)
                : null)));
            // Throwing here, inside the argument list of the chained constructor call, means the
            // check runs before the base constructor stores anything, so no half-built node is
            // ever created.
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "DbxStringPythonElement must not contain null members.");
            // Always true when it returns; the caller uses the result only to pick quote1 in a
            // conditional, which lets validation run inside a constructor initializer.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringPythonElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringPythonElement(
            DbxPunctuator quote1
            , PyProgram program
            , DbxPunctuator quote2
            , int __filler // Dummy value to differentiate from the public constructor
        )
        : base (
            quote1
            , quote2
            , 0 // Dummy value to differentiate from the public constructor
        )
        {
            Program = program;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringPythonElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DbxStringPythonElement(
            DbxPunctuator quote1
            , PyProgram program
            , DbxPunctuator quote2
            , ref LocationInfo locationInfo
        )
        : this(
            ref locationInfo
            , MemberValidation(quote1, program, quote2) ? quote1 : null
            , program
            , quote2
        )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringPythonElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringPythonElement(
            ref LocationInfo locationInfo
            , DbxPunctuator quote1
            , PyProgram program
            , DbxPunctuator quote2
        )
        : base(ref locationInfo
            , quote1
            , quote2
        )
        {
            Program = program;
        }

        /// <summary>
        /// This constructor is used to create instances for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringPythonElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor is used exclusively to create starred variations of the element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DbxStringPythonElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor is used by the builders to create instances for null nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DbxStringPythonElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        /// <summary>
        /// This constructor is used exclusively to create starred variations of the element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringPythonElement(PlainAtom node) : base(node)
        {
        }

        #endregion
        #region Gyoji

        #region Properties

        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.StringPythonElement;

        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the order of the node's children in source text: opening quote,
            // embedded program, closing quote. SlotCount must stay equal to the number of cases
            // here.
            switch (index)
            {
                case 0: return slot.Fill(Quote1);
                case 1: return slot.Fill(Program);
                case 2: return slot.Fill(Quote2);
                // Any index outside 0 to 2 throws, so callers must stay below SlotCount.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Factory

        /// <summary>
        /// Factory to create instances of the <see cref="DbxStringPythonElement"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<DbxStringPythonElement, Builder> Factory {get{ return factory ?? (factory = new Factory543()); }}

        /// <summary>
        /// The singleton is created lazily without locking; if two threads race, each may build its
        /// own Factory543, and the field keeps whichever is written last.
        /// </summary>
        static Factory543 factory;
        /// <summary>
        /// Singleton Factory implementation for the sake of performance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory543 : Factory<DbxStringPythonElement, Builder>
        {
            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DbxStringPythonElement CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes built from a location go through the null-node constructor, which
                // passes true for the base error flag and sets no members, so Program stays null.
                return new DbxStringPythonElement(ref location);
            }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DbxStringPythonElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node built from raw text keeps only that text; Program is not set.
                return new DbxStringPythonElement(text);
            }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(DbxStringPythonElement node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Export lets MEF discover this serializer and register it by its Key without any explicit
        /// registration.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DbxStringPythonElement>
        {
            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key { get{ return uniqueKey; } }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(DbxStringPythonElement node, SerializerContext ctx)
            {
                // The write order fixes the read order in CreateObject; changing one without the
                // other breaks round-tripping of saved trees.
                ctx.Write<DbxPunctuator>(node.Quote1);
                ctx.Write<PyProgram>(node.Program);
                ctx.Write<DbxPunctuator>(node.Quote2);
            }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DbxStringPythonElement CreateObject(SerializerContext ctx)
            {
                // Reads must follow the write order in WriteChildren (Quote1, Program, Quote2).
                // The trailing 0 picks the protected constructor, which skips MemberValidation, so
                // a stream holding null members still deserializes.
                return new DbxStringPythonElement((DbxPunctuator)ctx.Read(), (PyProgram)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Key used for serialization.
        /// </summary>
        private const long uniqueKey = 638309937992762830;
        #endregion

        #region Builder

        /// <summary>
        /// The <see cref="Builder"/> nested class is used to build instances of the parent compound type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxStringPythonElement>
        {
            /// <summary>
            /// The builder tracks only Program. The quotes are not members here, so they come from
            /// Origin when copying, or from DbxEmit when building fresh.
            /// </summary>
            Member<PyProgram> program;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class for a new node.
            /// </summary>
            public Builder(DbxStringPythonElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from origin lets an unchanged builder rebuild an equivalent node
                    // without setting Program again.
                    program.Value = origin.Program;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => DbxConstants.StringPythonElement;

            /// <summary>
            /// <see cref="DbxStringPythonElement.Program"/>.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public PyProgram Program
            {
                get { return program.Value; }
                // A null Program is rejected here. To drop a pending value, use GetProgramSlot
                // instead of assigning null.
                set { program.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Program value can't be null."), this); }
            }

            /// <summary>
            /// Get <see cref="Builder"/> for the <see cref="DbxStringPythonElement.Program"/> member.
            /// </summary>
            public TBuilder GetProgramBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyProgram where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // This returns a child builder bound to the program member, so edits to the child
                // show up when this builder is built.
                return ((IBaseBuilder)this).GetBuilder(factory, ref program);
            }

            /// <summary>
            /// <inheritdoc cref="DbxStringPythonElement.Program"/>
            /// </summary>
            /// <returns>
            /// A <see cref="Python.AST.PyProgram.Builder"/> instance that can be used to build an instance of <see cref="DbxStringPythonElement.Program"/>.
            /// </returns>
            public PyProgram.Builder GetProgramBuilder()
            {
                return GetProgramBuilder<PyProgram, PyProgram.Builder>(PyProgram.Factory);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DbxStringPythonElement.Program"/> member.
            /// <param name="builder"> The builder to set. </param>
            /// </summary>
            public void SetProgramBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyProgram
            {
                // A builder that is set here takes precedence over program.Value in BuildImpl.
                program.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy{TNode}"/> for the <see cref="DbxStringPythonElement.Program"/> member.
            /// </summary>
            /// <returns>
            /// A <see cref="MemberProxy{PyProgram}"/> instance that can be used to set/clear the member.
            /// </returns>
            public MemberProxy<PyProgram> GetProgramSlot()
            {
                return CreateMemberProxy(this, b => ref b.program);
            }

            /// <inheritdoc/>
            protected override DbxStringPythonElement BuildImpl()
            {
                // With an origin, the node is copied so its quotes and copy tracking are kept;
                // only Program may change.
                if (Origin != null)
                {
                    // A pending child builder wins over the stored value; if both are null, Copy
                    // falls back to Origin's Program.
                    return Origin.Copy(
                        program.Builder?.Build() ?? program.Value
                        , CopyTrackerToken
                    );
                }
                // Without an origin, DbxEmit creates the quotes itself, and the builder's comments
                // are attached to the new node.
                try
                {
                    return DbxEmit.Instance.StringPythonElement(
                        program.Builder?.Build() ?? program.Value
                        , Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                     // An ArgumentNullException from a missing Program is rethrown as the
                     // builder's missing-member error.
                     throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Make a copy of the receiver. Either the nodes are shared or are cloned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null keeps the current Program, so this produces a copy with the same
            // members.
            return Copy(null, trackerTokenSource);
        }

        /// <summary>
        /// Copy the receiver, possibly changing any number of members.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="DbxElement"/> class with the updated members.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DbxStringPythonElement Copy(
            PyProgram program = null
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Quotes are always shared with the receiver. A null program argument means keep the
            // current one, so Copy cannot be used to clear Program.
            DbxStringPythonElement copy = DbxEmit.Instance.CreateStringPythonElement(
                Quote1
                , program ?? this.Program
                , Quote2
            );
            // Copy tracking lets later passes relate the copy back to this node; it is recorded
            // only after the copy is built.
            TrackCopy(copy, trackerTokenSource);
            return copy;

        }
        #endregion

        #region Replace
        /// <summary>
        /// Replace any members of the receiver using the given Replacer context.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer in slot order, and a new node is always
            // returned, even when nothing was replaced.
            return DbxEmit.Instance.CreateStringPythonElement(
                ctx.Apply(Quote1)
                , ctx.Apply(Program)
                , ctx.Apply(Quote2)
            );
        }

        #endregion
        #endregion
    }

    public class DbxStringScalaElement : DbxElement
    {
        public readonly SclUnit Unit;

        public const string NodeName = "StringScalaElement";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringScalaElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DbxStringScalaElement(
            DbxPunctuator quote1
            , SclUnit unit
            , DbxPunctuator quote2
        )
        : this(
            MemberValidation(quote1, unit, quote2) ? quote1 : null
            , unit
            , quote2
            , 0 // Dummy value to differentiate from the public constructor
        )
        {}

        /// <summary>
        /// Validates that none of the members of the <see cref="DbxStringScalaElement"/> class are null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DbxPunctuator quote1, SclUnit unit, DbxPunctuator quote2)
        {
            // Null checks run in member order, so when several members are null the exception
            // names the first one: Quote1, then Unit, then Quote2.
            string nullMember = (quote1 == null ? nameof(Quote1)
                : (unit == null ? nameof(Unit)
                : (quote2 == null ? nameof(Quote2)
                : null)));
            // Throwing inside the chained constructor's argument list stops the base constructor
            // from running with invalid members.
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "DbxStringScalaElement must not contain null members.");
            // Always true when it returns; the caller uses the result only to choose quote1 in a
            // conditional inside the constructor initializer.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringScalaElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringScalaElement(
            DbxPunctuator quote1
            , SclUnit unit
            , DbxPunctuator quote2
            , int __filler // Dummy value to differentiate from the public constructor
        )
        : base (
            quote1
            , quote2
            , 0 // Dummy value to differentiate from the public constructor
        )
        {
            Unit = unit;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringScalaElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DbxStringScalaElement(
            DbxPunctuator quote1
            , SclUnit unit
            , DbxPunctuator quote2
            , ref LocationInfo locationInfo
        )
        : this(
            ref locationInfo
            , MemberValidation(quote1, unit, quote2) ? quote1 : null
            , unit
            , quote2
        )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbxStringScalaElement"/> class.
        /// Warning: This type is intended to be used by compound generator only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringScalaElement(
            ref LocationInfo locationInfo
            , DbxPunctuator quote1
            , SclUnit unit
            , DbxPunctuator quote2
        )
        : base(ref locationInfo
            , quote1
            , quote2
        )
        {
            Unit = unit;
        }

        /// <summary>
        /// This constructor is used to create instances for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringScalaElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor is used exclusively to create starred variations of the element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DbxStringScalaElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor is used by the builders to create instances for null nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DbxStringScalaElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        /// <summary>
        /// This constructor is used exclusively to create starred variations of the element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DbxStringScalaElement(PlainAtom node) : base(node)
        {
        }

        #endregion
        #region Gyoji

        #region Properties

        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.StringScalaElement;

        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow text order: opening quote, Scala unit, closing quote. SlotCount
            // must match the number of cases here.
            switch (index)
            {
                case 0: return slot.Fill(Quote1);
                case 1: return slot.Fill(Unit);
                case 2: return slot.Fill(Quote2);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Factory

        /// <summary>
        /// Factory to create instances of the <see cref="DbxStringScalaElement"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<DbxStringScalaElement, Builder> Factory {get{ return factory ?? (factory = new Factory544()); }}

        /// <summary>
        /// The singleton is created lazily without locking, so a race between threads can create
        /// more than one Factory544; the last one written is kept.
        /// </summary>
        static Factory544 factory;
        /// <summary>
        /// Singleton Factory implementation for the sake of performance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory544 : Factory<DbxStringScalaElement, Builder>
        {
            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DbxStringScalaElement CreateErrorNode(ref LocationInfo location)
            {
                // The error node built here sets no members, so Unit stays null.
                return new DbxStringScalaElement(ref location);
            }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DbxStringScalaElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxStringScalaElement(text);
            }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(DbxStringScalaElement node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Export lets MEF discover this serializer and register it by its Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DbxStringScalaElement>
        {
            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key { get{ return uniqueKey; } }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(DbxStringScalaElement node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Quote1, Unit, Quote2.
                ctx.Write<DbxPunctuator>(node.Quote1);
                ctx.Write<SclUnit>(node.Unit);
                ctx.Write<DbxPunctuator>(node.Quote2);
            }

            /// <inheritdoc/>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DbxStringScalaElement CreateObject(SerializerContext ctx)
            {
                // Reads follow the write order in WriteChildren. The trailing 0 picks the
                // protected constructor, so no null check happens during deserialization.
                return new DbxStringScalaElement((DbxPunctuator)ctx.Read(), (SclUnit)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Key used for serialization.
        /// </summary>
        private const long uniqueKey = 638309937992764340;
        #endregion

        #region Builder

        /// <summary>
        /// The <see cref="Builder"/> nested class is used to build instances of the parent compound type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxStringScalaElement>
        {
            /// <summary>
            /// Only Unit is tracked by the builder. The quotes come from Origin when copying, or
            /// from DbxEmit when building fresh.
            /// </summary>
            Member<SclUnit> unit;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class for a new node.
            /// </summary>
            public Builder(DbxStringScalaElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    unit.Value = origin.Unit;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => DbxConstants.StringScalaElement;

            /// <summary>
            /// <see cref="DbxStringScalaElement.Unit"/>.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SclUnit Unit
            {
                get { return unit.Value; }
                // A null Unit is rejected here. To clear a pending value, use GetUnitSlot.
                set { unit.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Unit value can't be null."), this); }
            }

            /// <summary>
            /// Get <see cref="Builder"/> for the <see cref="DbxStringScalaElement.Unit"/> member.
            /// </summary>
            public TBuilder GetUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SclUnit where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref unit);
            }

            /// <summary>
            /// <inheritdoc cref="DbxStringScalaElement.Unit"/>
            /// </summary>
            /// <returns>
            /// A <see cref="Scala.AST.SclUnit.Builder"/> instance that can be used to build an instance of <see cref="DbxStringScalaElement.Unit"/>.
            /// </returns>
            public SclUnit.Builder GetUnitBuilder()
            {
                return GetUnitBuilder<SclUnit, SclUnit.Builder>(SclUnit.Factory);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DbxStringScalaElement.Unit"/> member.
            /// <param name="builder"> The builder to set. </param>
            /// </summary>
            public void SetUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SclUnit
            {
                // A builder set here takes precedence over unit.Value in BuildImpl.
                unit.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy{TNode}"/> for the <see cref="DbxStringScalaElement.Unit"/> member.
            /// </summary>
            /// <returns>
            /// A <see cref="MemberProxy{SclUnit}"/> instance that can be used to set/clear the member.
            /// </returns>
            public MemberProxy<SclUnit> GetUnitSlot()
            {
                return CreateMemberProxy(this, b => ref b.unit);
            }

            /// <inheritdoc/>
            protected override DbxStringScalaElement BuildImpl()
            {
                if (Origin != null)
                {
                    // A pending child builder takes precedence over the stored value; if both are
                    // null, Copy falls back to Origin's Unit.
                    return Origin.Copy(
                        unit.Builder?.Build() ?? unit.Value
                        , CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin, DbxEmit supplies the quotes, and the builder's comments
                    // are attached to the new node.
                    return DbxEmit.Instance.StringScalaElement(
                        unit.Builder?.Build() ?? unit.Value
                        , Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                     // A missing Unit surfaces as the builder's missing-member error, not as a raw
                     // ArgumentNullException.
                     throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Make a copy of the receiver. Either the nodes are shared or are cloned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, trackerTokenSource);
        }

        /// <summary>
        /// Copy the receiver, possibly changing any number of members.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="DbxElement"/> class with the updated members.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DbxStringScalaElement Copy(
            SclUnit unit = null
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Quotes are always shared with the receiver, and a null unit keeps the current one,
            // so Copy can replace Unit but cannot remove it.
            DbxStringScalaElement copy = DbxEmit.Instance.CreateStringScalaElement(
                Quote1
                , unit ?? this.Unit
                , Quote2
            );
            // The copy is registered with the tracker only after it has been created.
            TrackCopy(copy, trackerTokenSource);
            return copy;

        }
        #endregion

        #region Replace
        /// <summary>
        /// Replace any members of the receiver using the given Replacer context.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Members are replaced in slot order, and a new node is always created.
            return DbxEmit.Instance.CreateStringScalaElement(
                ctx.Apply(Quote1)
                , ctx.Apply(Unit)
                , ctx.Apply(Quote2)
            );
        }

        #endregion
        #endregion
    }
}
