/*
 * Defines two syntax-tree node types, one wrapping a Python program and one wrapping a Scala unit,
 * each held between two punctuator nodes, Quote1 and Quote2. Public constructors check for null
 * members before chaining to protected constructors, which store the payload and pass the
 * punctuators to the base. The three children are exposed as slots 0 to 2 in the order Quote1,
 * payload, Quote2. The serializer writes and reads them in that same order. Each nested Builder
 * holds only the payload, and builds either by copying its origin node or through DbxEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// Node whose only field of its own is Program; its punctuators go to the DbxElement base, and
    /// its type id is DbxConstants.PythonImplicitImportsElement for both the node and its Builder.
    /// </summary>
    public class DbxPythonImplicitImportsElement : DbxElement
    {
        /// <summary>
        /// Set only by the two constructors that take a program; the error-node constructors leave
        /// it null.
        /// </summary>
        public readonly Python.AST.PyProgram Program;
        public const string NodeName = "PythonImplicitImportsElement";
        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static Factory541 factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638458303757889280;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// any base constructor runs. It returns true only when all members are present, so the
        /// conditional always passes quote1 through. The trailing 0 selects the non-validating
        /// overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxPythonImplicitImportsElement(DbxPunctuator quote1, Python.AST.PyProgram program, DbxPunctuator quote2) : this(MemberValidation(quote1, program, quote2) ? quote1 : null, program, quote2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Validations
        /// </summary>
        /// <param name="quote1"><see cref="DbxPunctuator"/></param>
        /// <param name="program"><see cref="Python.AST.PyProgram"/></param>
        /// <param name="quote2"><see cref="DbxPunctuator"/></param>
        private static bool MemberValidation(DbxPunctuator quote1, Python.AST.PyProgram program, DbxPunctuator quote2)
        {
            // Checks in the order quote1, program, quote2 and reports only the first null. For
            // example, with program and quote2 both null, the exception names Program. nameof
            // yields the member names Quote1/Program/Quote2, not the lowercase parameter names.
            var paramName = quote1 is null ? nameof(Quote1) : program is null ? nameof(Program) : quote2 is null ? nameof(Quote2) : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "DbxPythonImplicitImportsElement must not contain null members.");
            }
            // The only way out other than throwing, which lets the call sit in a
            // constructor-initializer expression.
            return true;
        }
        /// <summary>
        /// The int parameter exists only to tell this overload apart from the validating one with
        /// the same first three parameters; it skips null checks, and Serializer.CreateObject calls
        /// it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxPythonImplicitImportsElement(DbxPunctuator quote1, Python.AST.PyProgram program, DbxPunctuator quote2, int __filler) : base(quote1, quote2, 0)
        {
            Program = program;
        }

        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, with a source location
        /// carried through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxPythonImplicitImportsElement(DbxPunctuator quote1, Python.AST.PyProgram program, DbxPunctuator quote2, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(quote1, program, quote2) ? quote1 : null, program, quote2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxPythonImplicitImportsElement(ref Zenletia.Common.AST.LocationInfo locationInfo, DbxPunctuator quote1, Python.AST.PyProgram program, DbxPunctuator quote2) : base(ref locationInfo, quote1, quote2)
        {
            Program = program;
        }

        /// <summary>
        /// Error-node constructor: no members are set, and the flag is forwarded to the base as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxPythonImplicitImportsElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; used by Factory541.CreateErrorNode, and Program
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxPythonImplicitImportsElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location only; always passes true as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxPythonImplicitImportsElement(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxPythonImplicitImportsElement(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DbxConstants.PythonImplicitImportsElement;
            }
        }

        /// <summary>
        /// Maps index 0, 1 and 2 to Quote1, Program and Quote2. This is the same order the
        /// serializer uses, and it is bounded by SlotCount. Any other index, including negative
        /// ones, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Quote1);
                case 1:
                    return slot.Fill(Program);
                case 2:
                    return slot.Fill(Quote2);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// <see cref = "Factory"/>
        /// </summary>
        public static Zenletia.Common.AST.Factory<DbxPythonImplicitImportsElement, DbxPythonImplicitImportsElement.Builder> Factory
        {
            get
            {
                // Lazy creation: the first access stores a new Factory541 in the static field.
                return factory ?? (factory = new Factory541());
            }
        }

        /// <summary>
        /// Passes null as the program, so Copy falls back to this node's own Program.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override DbxElement CopyElement(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, trackerTokenSource);
        }

		/// <summary>
		/// A null program argument means "keep the current one". Quote1 and Quote2 are passed to
		/// DbxEmit as the same references. TrackCopy links the new node to this one using the given
		/// token source, which may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public DbxPythonImplicitImportsElement Copy(Python.AST.PyProgram program = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DbxEmit.Instance.CreatePythonImplicitImportsElement(Quote1, program ?? Program, Quote2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs every child, punctuators included, through ctx.Apply and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return DbxEmit.Instance.CreatePythonImplicitImportsElement(ctx.Apply(Quote1), ctx.Apply(Program), ctx.Apply(Quote2));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory541 : Zenletia.Common.AST.Factory<DbxPythonImplicitImportsElement, DbxPythonImplicitImportsElement.Builder>
        {
            protected override DbxPythonImplicitImportsElement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DbxPythonImplicitImportsElement(ref location);
            }

            protected override DbxPythonImplicitImportsElement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new DbxPythonImplicitImportsElement(text);
            }

            public override DbxPythonImplicitImportsElement.Builder CreateBuilder(DbxPythonImplicitImportsElement node)
            {
                return new DbxPythonImplicitImportsElement.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it. It is matched to this node type by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        /// <summary>
        /// Serializes the information of a <see cref="DbxPythonImplicitImportsElement"/>
        /// </summary>
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DbxPythonImplicitImportsElement>
        {
            public override long Key
            {
                get
                {
                    return DbxPythonImplicitImportsElement.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or the casts there
            /// will receive the wrong objects.
            /// </summary>
            protected override void WriteChildren(DbxPythonImplicitImportsElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Quote1);
                ctx.Write(node.Program);
                ctx.Write(node.Quote2);
            }

            protected override DbxPythonImplicitImportsElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in written
                // order. The filler overload skips null validation, and a cast throws
                // InvalidCastException if the stream holds a different type.
                return new DbxPythonImplicitImportsElement((DbxPunctuator)ctx.Read(), (Python.AST.PyProgram)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the Program member. The punctuators are not builder members, so a build
        /// without an origin gets them from the DbxEmit factory method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Builder class for <see cref = "DbxPythonImplicitImportsElement" />.
        /// </summary>
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DbxPythonImplicitImportsElement>
        {
            /// <summary>
            /// A builder member slot that holds either a finished program value or a nested builder
            /// for one; BuildImpl prefers the nested builder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Python.AST.PyProgram> program;

            /// <summary>
            /// With an origin, the program is seeded from it so an unchanged build reproduces the
            /// same program. Without an origin, the member starts empty.
            /// </summary>
            public Builder(DbxPythonImplicitImportsElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    program.Value = origin.Program;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DbxConstants.PythonImplicitImportsElement;
                }
            }

            public Python.AST.PyProgram Program
            {
                get
                {
                    return program.Value;
                }

                set
                {
                    // Null is rejected here; to clear the member, a nested builder must be used
                    // instead.
                    program.SetValue(value ?? throw new System.ArgumentNullException("value", "Program value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes the member by ref so that the created or existing nested builder is stored in
            /// it. The factory's TNode type must derive from PyProgram.
            /// </summary>
            public TBuilder GetProgramBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Python.AST.PyProgram where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Python.AST.PyProgram, TNode, TBuilder>(factory, ref program);
            }

            public Python.AST.PyProgram.Builder GetProgramBuilder()
            {
                // Default overload that uses the PyProgram type's own factory and builder.
                return GetProgramBuilder<Python.AST.PyProgram, Python.AST.PyProgram.Builder>(Python.AST.PyProgram.Factory);
            }

            public void SetProgramBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Python.AST.PyProgram
            {
                // Attaches an external builder to the member; its build result then takes
                // precedence over any stored Value in BuildImpl.
                program.SetBuilder(builder, this);
            }

            public MemberProxy<Python.AST.PyProgram> GetProgramSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // member in place without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.program);
            }

            /// <summary>
            /// A nested builder's result wins over the stored Value. With an origin, Copy keeps the
            /// origin's punctuators and passes CopyTrackerToken for tracking. Otherwise DbxEmit
            /// builds a fresh node with the builder's Comments, and an ArgumentNullException from
            /// it becomes the builder's missing-member exception.
            /// </summary>
            protected override DbxPythonImplicitImportsElement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(program.Builder?.Build() ?? program.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return DbxEmit.Instance.PythonImplicitImportsElement(program.Builder?.Build() ?? program.Value, Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Scala counterpart of the Python node above, with Unit in place of Program and its own type
    /// constant, key and factory.
    /// </summary>
    public class DbxScalaImplicitImportsElement : DbxElement
    {
        /// <summary>
        /// Null only on instances made by the error-node constructors.
        /// </summary>
        public readonly Scala.AST.SclUnit Unit;
        public const string NodeName = "ScalaImplicitImportsElement";
        private static Factory542 factory;
        /// <summary>
        /// Returned as Serializer.Key for this type; it differs from the Python node's key.
        /// </summary>
        private const long uniqueKey = 638458303757891820;
        /// <summary>
        /// Validates before chaining, exactly like the Python node; the trailing 0 picks the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxScalaImplicitImportsElement(DbxPunctuator quote1, Scala.AST.SclUnit unit, DbxPunctuator quote2) : this(MemberValidation(quote1, unit, quote2) ? quote1 : null, unit, quote2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Validations
        /// </summary>
        /// <param name="quote1"><see cref="DbxPunctuator"/></param>
        /// <param name="unit"><see cref="Scala.AST.SclUnit"/></param>
        /// <param name="quote2"><see cref="DbxPunctuator"/></param>
        private static bool MemberValidation(DbxPunctuator quote1, Scala.AST.SclUnit unit, DbxPunctuator quote2)
        {
            // Reports the first null in the order quote1, unit, quote2 under its member name.
            var paramName = quote1 is null ? nameof(Quote1) : unit is null ? nameof(Unit) : quote2 is null ? nameof(Quote2) : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "DbxScalaImplicitImportsElement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Non-validating overload used by the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxScalaImplicitImportsElement(DbxPunctuator quote1, Scala.AST.SclUnit unit, DbxPunctuator quote2, int __filler) : base(quote1, quote2, 0)
        {
            Unit = unit;
        }

        /// <summary>
        /// Validating constructor that also forwards a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxScalaImplicitImportsElement(DbxPunctuator quote1, Scala.AST.SclUnit unit, DbxPunctuator quote2, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(quote1, unit, quote2) ? quote1 : null, unit, quote2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxScalaImplicitImportsElement(ref Zenletia.Common.AST.LocationInfo locationInfo, DbxPunctuator quote1, Scala.AST.SclUnit unit, DbxPunctuator quote2) : base(ref locationInfo, quote1, quote2)
        {
            Unit = unit;
        }

        [ExcludeFromCodeCoverage]
        protected DbxScalaImplicitImportsElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DbxScalaImplicitImportsElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location, with the error flag forced to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxScalaImplicitImportsElement(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxScalaImplicitImportsElement(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DbxConstants.ScalaImplicitImportsElement;
            }
        }

        /// <summary>
        /// Slot order is Quote1, Unit, Quote2; out-of-range indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Quote1);
                case 1:
                    return slot.Fill(Unit);
                case 2:
                    return slot.Fill(Quote2);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept in step with the three cases of GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// <see cref = "Factory"/>
        /// </summary>
        public static Zenletia.Common.AST.Factory<DbxScalaImplicitImportsElement, DbxScalaImplicitImportsElement.Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ?? (factory = new Factory542());
            }
        }

        [ExcludeFromCodeCoverage]
        protected override DbxElement CopyElement(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null unit makes Copy keep this node's Unit.
            return Copy(null, trackerTokenSource);
        }

		[ExcludeFromCodeCoverage]
        public DbxScalaImplicitImportsElement Copy(Scala.AST.SclUnit unit = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Reuses Quote1 and Quote2 and takes unit only when it is non-null.
            var result = DbxEmit.Instance.CreateScalaImplicitImportsElement(Quote1, unit ?? Unit, Quote2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node after ctx.Apply maps each of the three children.
            return DbxEmit.Instance.CreateScalaImplicitImportsElement(ctx.Apply(Quote1), ctx.Apply(Unit), ctx.Apply(Quote2));
        }

        /// <summary>
        /// Produces error nodes and builders for the Scala node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory542 : Zenletia.Common.AST.Factory<DbxScalaImplicitImportsElement, DbxScalaImplicitImportsElement.Builder>
        {
            protected override DbxScalaImplicitImportsElement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DbxScalaImplicitImportsElement(ref location);
            }

            protected override DbxScalaImplicitImportsElement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new DbxScalaImplicitImportsElement(text);
            }

            public override DbxScalaImplicitImportsElement.Builder CreateBuilder(DbxScalaImplicitImportsElement node)
            {
                return new DbxScalaImplicitImportsElement.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        /// <summary>
        /// Serializes the information of a <see cref="DbxScalaImplicitImportsElement"/>
        /// </summary>
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DbxScalaImplicitImportsElement>
        {
            public override long Key
            {
                get
                {
                    return DbxScalaImplicitImportsElement.uniqueKey;
                }
            }

            /// <summary>
            /// Same child order as GetSlot; CreateObject must read in this order.
            /// </summary>
            protected override void WriteChildren(DbxScalaImplicitImportsElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Quote1);
                ctx.Write(node.Unit);
                ctx.Write(node.Quote2);
            }

            protected override DbxScalaImplicitImportsElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Left-to-right argument evaluation keeps the reads aligned with WriteChildren;
                // validation is skipped.
                return new DbxScalaImplicitImportsElement((DbxPunctuator)ctx.Read(), (Scala.AST.SclUnit)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the Unit member; punctuators come from the origin or from DbxEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Builder class for <see cref = "DbxScalaImplicitImportsElement" />.
        /// </summary>
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DbxScalaImplicitImportsElement>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Scala.AST.SclUnit> unit;

            /// <summary>
            /// Seeds Unit from the origin when one is given.
            /// </summary>
            public Builder(DbxScalaImplicitImportsElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    unit.Value = origin.Unit;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DbxConstants.ScalaImplicitImportsElement;
                }
            }

            public Scala.AST.SclUnit Unit
            {
                get
                {
                    return unit.Value;
                }

                set
                {
                    // Null assignments throw before the member is touched.
                    unit.SetValue(value ?? throw new System.ArgumentNullException("value", "Unit value can't be null."), this);
                }
            }

            public TBuilder GetUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Scala.AST.SclUnit where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // The nested builder is stored back into the unit member through the ref.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Scala.AST.SclUnit, TNode, TBuilder>(factory, ref unit);
            }

            public Scala.AST.SclUnit.Builder GetUnitBuilder()
            {
                // Uses SclUnit's own factory as the default.
                return GetUnitBuilder<Scala.AST.SclUnit, Scala.AST.SclUnit.Builder>(Scala.AST.SclUnit.Factory);
            }

            public void SetUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Scala.AST.SclUnit
            {
                unit.SetBuilder(builder, this);
            }

            public MemberProxy<Scala.AST.SclUnit> GetUnitSlot()
            {
                // A static lambda returns a ref to the unit field, so the proxy edits the member
                // in place.
                return CreateMemberProxy(this, static builder => ref builder.unit);
            }

            /// <summary>
            /// A nested builder's result is preferred over the stored Value. An origin is copied
            /// with its punctuators and tracking token. Otherwise DbxEmit creates the node with
            /// Comments, and an ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override DbxScalaImplicitImportsElement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(unit.Builder?.Build() ?? unit.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return DbxEmit.Instance.ScalaImplicitImportsElement(unit.Builder?.Build() ?? unit.Value, Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
