using System;
using System.CodeDom.Compiler;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
namespace Miberia.DB2.Sql.Ast {
    ///<summary>
    ///Db2DateTimeExpression
    ///</summary>
    public class Db2DateTimeExpression : SqlExpr {
        /// <summary>Name of Db2DateTimeExpression AST node.</summary>
        public const string NodeName = "DateTimeExpression";
        
        public readonly SqlDateTimeValueFunction DateTime;
        
        /// <summary>
        /// Reading this field in each constructor forces the static constructor to run. That pulls
        /// in Db2LanguageServices.InitToken before any instance exists.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        internal Db2DateTimeExpression(SqlDateTimeValueFunction dateTime) : this(
            MemberValidation(dateTime) ? dateTime : default,
            default
        ) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDateTimeValueFunction dateTime) {
            // The null check is made here as well as in the builder, so direct internal
            // construction gets the same guarantee.
            var message = dateTime == null? "DateTime" : null;
            if (message != null) {
                throw new ArgumentNullException(message, "Db2DateTimeExpression must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor used by the serializer; the int parameter only picks this overload
        /// over the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeExpression(SqlDateTimeValueFunction dateTime, int __filler) : base(0) {
            var _ = InitToken; // To make the compiler emit the call to the static constructor.
            DateTime = dateTime;
        }
        /// <summary>
        /// Validation runs inside the argument list, so a null dateTime throws before the base
        /// constructor records the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DateTimeExpression(SqlDateTimeValueFunction dateTime, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(dateTime) ? dateTime : default
        ) { }
        /// <summary>
        /// Primary precedence means a printer never needs parentheses around this node when it
        /// appears inside a larger expression.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }
        
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeExpression(
            ref LocationInfo locationInfo,
            SqlDateTimeValueFunction dateTime
        ) : base(ref locationInfo, false) {
                        var _ = InitToken; // To make the compiler emit the call to the static constructor.
            DateTime = dateTime;
        }
        
        /// <summary>
        /// Error-node constructors still touch InitToken, so language services are set up even when
        /// parsing has failed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            var _ = InitToken; // To make the compiler emit the call to the static constructor.
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2DateTimeExpression(Sequence text) : base(text) {
            var _ = InitToken; // To make the compiler emit the call to the static constructor.
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2DateTimeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            var _ = InitToken; // To make the compiler emit the call to the static constructor.
        }
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeExpression(PlainAtom node) : base(node) {
            var _ = InitToken; // To make the compiler emit the call to the static constructor.
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DateTimeExpression; } }
        
        /// <summary>
        /// There is a single slot; any index other than 0 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(DateTime);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DateTimeExpression, Builder> {
            protected override Db2DateTimeExpression CreateErrorNode(ref LocationInfo location) {
                return new Db2DateTimeExpression(ref location);
            }
            
            protected override Db2DateTimeExpression CreateErrorNode(Sequence text) {
                return new Db2DateTimeExpression(text);
            }
            
            public override Builder CreateBuilder(Db2DateTimeExpression node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DateTimeExpression> {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Only DateTime is written, so the read side must do exactly one Read and cast it to
            /// SqlDateTimeValueFunction.
            /// </summary>
            protected override void WriteChildren(Db2DateTimeExpression node, SerializerContext ctx) {
                ctx.Write(node.DateTime);
            }
            
            protected override Db2DateTimeExpression CreateObject(SerializerContext ctx) {
                return new Db2DateTimeExpression(
                    (SqlDateTimeValueFunction)ctx.Read(),
                    0
                );
            }
        }
        
        [ExcludeFromCodeCoverage]
        ///<summary>Builder for Db2DateTimeExpression nodes.</summary>
        public class Builder : CompoundBuilder<Db2DateTimeExpression> {
            Member<SqlDateTimeValueFunction> dateTime;
            /// <summary>Initializes a new instance of the <see cref="Builder" /> class.</summary>
            /// <param name="origin">The node to use as base for the initialization of the builder or null to create a new node.</param>
            public Builder(Db2DateTimeExpression origin = null) : base(origin) {
                if (origin != null)
                {
                    dateTime.Value = origin.DateTime;
                }
            }
            /// <inheritdoc />
            public override int TypeId {
                get { return Db2Constants.DateTimeExpression; }
            }
            /// <summary>Gets or sets the value of the DateTime slot.</summary>
            /// <exception cref="ArgumentNullException">Thrown if null is assigned to this property.</exception>
            public SqlDateTimeValueFunction DateTime {
                get { return dateTime.Value; }
                set { dateTime.SetValue(value ?? throw new ArgumentNullException("value", "DateTime value can't be null."), this); }
            }
            /// <summary>Gets a builder for the DateTime slot.</summary>
            /// <param name="factory">A Factory instance to be used to create the builder if needed.</param>
            /// <returns>A builder instance for the current value of the DateTime slot.</returns>
            /// <exception cref="InvalidCastException">Thrown if trying to assign a Builder of the wrong type.</exception>
            public TBuilder GetDateTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDateTimeValueFunction where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref dateTime);
            }
            /// <summary>Sets a builder for the DateTime slot.</summary>
            /// <exception cref="InvalidCastException">Thrown if trying to assign a Builder of the wrong type.</exception>
            public void SetDateTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDateTimeValueFunction {
                dateTime.SetBuilder(builder, this);
            }
            /// <summary>Gets a proxy for the DateTime slot.</summary>
            /// <returns>A MemberProxy instance for the current value of the DateTime slot.</returns>
            /// <exception cref="ArgumentNullException">Thrown if null is assigned to this member.</exception>
            public MemberProxy<SqlDateTimeValueFunction> GetDateTimeSlot() {
                return CreateMemberProxy(this, (builder) => ref builder.dateTime);
            }
            /// <summary>
            /// Unlike the delimiter option, this ignores Origin and always emits a fresh node. An
            /// unset DateTime surfaces as a missing-member error.
            /// </summary>
            protected override Db2DateTimeExpression BuildImpl() {
                try {
                    return Db2Emit.Instance.DateTimeExpression(
                        dateTime.GetValue()
                    );
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<Db2DateTimeExpression, Builder> Factory {
            // Lazy and not locked; a race may create two factories, which is harmless because only
            // the reference is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>Creates a new Db2DateTimeExpression node that is the copy of the current one, with modifications.</summary>
        /// <remarks>All values passed are inserted as is, without copying them.</remarks>
        public Db2DateTimeExpression Copy(SqlDateTimeDefaultOption @alias = null, Option<SqlDataTypeSize>? precision = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // The tracker source is handed to both the inner copy and this node, so both copies
            // are recorded.
            var copy = Db2Emit.Instance.CreateDateTimeExpression(DateTime.Copy(@alias, precision, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // If the replacer swaps DateTime, the result is a newly emitted wrapper around the
            // replaced function.
            return Db2Emit.Instance.CreateDateTimeExpression(ctx.Apply(DateTime));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        
        /// <summary>
        /// Serializer key for this node type; it must stay unique among exported
        /// ISerializerDelegate implementations.
        /// </summary>
        private const long uniqueKey = 639276723740351793L;
        /// <summary>
        /// Copies the language-services token so the static constructor, triggered through
        /// InitToken reads, forces Db2LanguageServices to initialize first.
        /// </summary>
        static Db2DateTimeExpression() {
            InitToken = Db2LanguageServices.InitToken;
        }
    }
}
