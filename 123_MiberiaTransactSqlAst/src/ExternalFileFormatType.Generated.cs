/*
 * Represents a keyword, an operator and a value that is either a keyword or a name, as an
 * immutable syntax-tree node that can serve as a create-table option. Construction, serialization,
 * slot access and Replace all handle the three children in the same order. Only Value can be
 * changed through Copy or the Builder; the keyword and operator are carried over from the existing
 * node. Validation treats a Choice that holds no value as a missing child.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Children are kept in source order: Format_Type, Equals, Value. WriteChildren, CreateObject,
    /// GetSlot and Replace depend on this order.
    /// </summary>
    public class TSqlExternalFileFormatType : TSqlCompound, ISqlCreateTableOption
    {
        #region Children

        /// <summary>
        /// Format_Type Child
        /// </summary>
        public readonly TSqlKeyword Format_Type;

        /// <summary>
        /// Equals Child
        /// </summary>
        public readonly SqlOperator Equals;

        /// <summary>
        /// Value Child
        /// </summary>
        public readonly Choice<SqlKeyword, SqlName> Value;

        #endregion Children


        #region Constants

        /// <summary>
        /// NodeName (ExternalFileFormatType)
        /// </summary>
        public const string NodeName = "ExternalFileFormatType";

        #endregion Constants


        #region NodeFactory Definitions

        /// <summary>
        /// Instance Factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Factory (TSqlExternalFileFormatType)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlExternalFileFormatType,Builder> Factory
        {
            get
            {
                // The NodeFactory is created lazily on first read and stored in the static field
                // for reuse.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion NodeFactory Definitions


        #region Serialization

        #region Serializer Definitions

        /// <summary>
        /// Serializer (Zenletia.Common.Serialization.ISerializerDelegate)
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlExternalFileFormatType>
        {
            /// <summary>
            /// Returning this class's constant keeps the serializer's Key equal to UniqueKey.
            /// </summary>
            public override long Key { get { return TSqlExternalFileFormatType.uniqueKey; } }

            #region Write Methods

            /// <summary>
            /// Value is a Choice and serializes itself rather than going through ctx.Write.
            /// CreateObject reads it back with Choice.Read at the same position.
            /// </summary>
            protected override void WriteChildren(TSqlExternalFileFormatType node, SerializerContext ctx)
            {
                ctx.Write(node.Format_Type);
                ctx.Write(node.Equals);
                node.Value.Serialize(ctx);
            }
            #endregion Write Methods


            #region Read Methods

            /// <summary>
            /// The trailing 0 selects the filler constructor, so nodes read back from serialized
            /// data bypass MemberValidation.
            /// </summary>
            protected override TSqlExternalFileFormatType CreateObject(SerializerContext ctx)
            {
                return new TSqlExternalFileFormatType(
                    (TSqlKeyword)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    Choice<SqlKeyword, SqlName>.Read(ctx),
                    0);
            }
            #endregion Read Methods

        }
        #endregion Serializer Definitions


        #region Unique Key

        public long UniqueKey { get { return uniqueKey; } }
        /// <summary>
        /// Both UniqueKey and Serializer.Key return this constant.
        /// </summary>
        private const long uniqueKey = 639276723842129681;

        #endregion Unique Key
        #endregion Serialization


        #region Constructors

        /// <summary>
        /// Validation is placed inside the this(...) initializer, where no statements are allowed.
        /// It throws on a null child or returns true, so format_Type is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExternalFileFormatType(TSqlKeyword format_Type, SqlOperator equals, Choice<SqlKeyword, SqlName> value) : this(MemberValidation(format_Type, equals, value)?format_Type:null, equals, value, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword format_Type, SqlOperator equals, Choice<SqlKeyword, SqlName> value)
        {
            // The Choice is tested through its held Value, so a Choice holding nothing is reported
            // under the name Value. Format_Type is checked first; if both it and equals are null,
            // only Format_Type is named.
            var nullMemberName = (object)format_Type == null ? "Format_Type" : (object)equals == null ? "Equals" : (object)value.Value == null ? "Value" : null;
            if (nullMemberName != null) throw new System.ArgumentNullException(nullMemberName, "TSqlExternalFileFormatType must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ignored int parameter separates this unvalidated signature from the validating one;
        /// 0 is passed to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatType(TSqlKeyword format_Type, SqlOperator equals, Choice<SqlKeyword, SqlName> value, int __filler) : base(0) {
            this.Format_Type = format_Type;
            this.Equals = equals;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalFileFormatType(TSqlKeyword format_Type, SqlOperator equals, Choice<SqlKeyword, SqlName> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(format_Type, equals, value)?format_Type:null, equals, value) { }

        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatType(ref LocationInfo locationInfo, TSqlKeyword format_Type, SqlOperator equals, Choice<SqlKeyword, SqlName> value) : base(ref locationInfo, false) {
            this.Format_Type = format_Type;
            this.Equals = equals;
            this.Value = value;
        }

        /// <summary>
        /// No children are assigned here, and the given error flag is passed straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        #endregion Constructors

        #region AST Implementation

        /// <summary>
        /// NodeFactory uses this for an error node built from raw text atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExternalFileFormatType(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This error node has a location only, with true passed as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExternalFileFormatType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatType(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ExternalFileFormatType; } }

        /// <summary>
        /// Slot 2 leaves filling to the Choice itself, while indexes beyond 2 throw
        /// ArgumentException. SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Format_Type);
                case 1: return slot.Fill(Equals);
                case 2: return Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion AST Implementation

        #region API Methods

        #region With Methods

        /// <summary>
        /// The default argument has Kind ChoiceKind.None, which means keep the current Value; any
        /// other Choice replaces it. Format_Type and Equals are always reused, and TrackCopy links
        /// the copy to the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExternalFileFormatType Copy(Choice<SqlKeyword, SqlName> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateExternalFileFormatType(this.Format_Type, this.Equals, value.Kind == ChoiceKind.None ? this.Value : value);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child here, including the keyword and operator, is passed through
            // ctx.Apply.
            return TSqlEmit.Instance.CreateExternalFileFormatType(ctx.Apply(this.Format_Type), ctx.Apply(this.Equals), ctx.Apply(this.Value));
        }

        #endregion With Methods

        #endregion API Methods

        #region Builders
        /// <summary>
        /// NodeFactory implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlExternalFileFormatType,Builder>
        {
            protected override TSqlExternalFileFormatType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlExternalFileFormatType(ref location);
            }

            protected override TSqlExternalFileFormatType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExternalFileFormatType(text);
            }

            public override Builder CreateBuilder(TSqlExternalFileFormatType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Node Builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExternalFileFormatType>
        {
            #region Private Members

            /// <summary>
            /// The value is copied from the origin; with no origin it keeps its default until the
            /// Value setter runs.
            /// </summary>
            private Choice<SqlKeyword, SqlName> value;

            /// <summary>
            /// This is created only on first read of ValueBuilder. While it is non-null, BuildImpl
            /// uses its result instead of the stored value.
            /// </summary>
            private ChoiceBuilder<SqlKeyword, SqlName> valueBuilder;


            #endregion Private Members

            #region Constructors

            public Builder(TSqlExternalFileFormatType origin = null) : base(origin)
            {
                if(origin == null) return;
                this.value = origin.Value;

            }
            #endregion Constructors

            #region Properties

            public override int TypeId { get { return TSqlConstants.ExternalFileFormatType; } }

            /// <summary>
            /// The builder is built lazily from the current value and reused until the Value setter
            /// clears it.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, SqlName> ValueBuilder { get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value)); } }

            /// <summary>
            /// A Choice holding nothing is rejected only when there is no origin; with an origin it
            /// is accepted. Each successful set marks the builder modified and discards
            /// ValueBuilder, so edits made through it are lost.
            /// </summary>
            public Choice<SqlKeyword, SqlName> Value { get { return value; } set { if (this.Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "Value value can't be null."); this.value = value; this.SetModified(); valueBuilder = null; } }

            #endregion Properties

            protected override TSqlExternalFileFormatType BuildImpl()
            {
                // When a ValueBuilder exists, its result is written back into the value field
                // before use. Because the builder is not cleared, a later build runs it again.
                if(this.Origin != null)
                    return Origin.Copy(valueBuilder != null ? value = valueBuilder.Build() : value, base.CopyTrackerToken);
                try
                {
                    // Without an origin, TSqlEmit creates the node from value and Comments. A
                    // null-child ArgumentNullException is turned into the missing-member
                    // exception.
                    return TSqlEmit.Instance.ExternalFileFormatType((object)valueBuilder != null ? value = valueBuilder.Build() : value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion Builders
        }
    }
}
