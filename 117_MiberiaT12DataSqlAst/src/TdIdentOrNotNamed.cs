/*
 * Represents a syntax node whose single child is either a name or a NOT NAMED element, carried as
 * a two-way Choice. The internal constructors reject a Choice whose held value is null before
 * passing it to the protected constructors that store it. The error-node and serializer paths call
 * the protected overloads directly. GetSlot exposes the one child through the Choice itself, and
 * the serializer writes and reads it with the Choice's own methods. The nested Builder holds
 * either a plain Choice or a ChoiceBuilder created on first use. When it builds, it resolves the
 * builder first, then either copies the origin node or emits a new one through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <para><tt>
    /// = [=/&lt;&gt; [[NOT] &lt;NAMED&gt;]]
    /// Ident
    /// </tt></para>
    /// </summary>
    public class TdIdentOrNotNamed : Miberia.AnsiSql.AST.SqlCompound, IT12DataAst
    {
        /// <summary>
        /// Holds one alternative, either SqlName or TdNotNamed. Error nodes leave it at its default
        /// because their constructors never assign it.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> Value;

        public const string NodeName = "IdentOrNotNamed";

        #region LanguageDefinition

        /// <summary>
        /// Copied from TdLanguageServices.InitToken so that TdLanguageServices is initialized
        /// before this type. Each instance constructor touches it through GC.KeepAlive.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;

        static global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed.NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to tie serialized records to this node type.
        /// </summary>
        const long uniqueKey = 639276723624067022L;

        static TdIdentOrNotNamed()
        {
            InitToken = global::Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Checks the value held inside the Choice, not the Choice itself. When value.Value is null
        /// it throws ArgumentNullException with the parameter name "Value"; otherwise it returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value)
        {
            string memberNullError = null
              ?? (object.ReferenceEquals(value.Value, null) ? "Value" : null)
              ;
            if (memberNullError != null)
            {
                throw new System.ArgumentNullException(memberNullError, "TdIdentOrNotNamed must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs in the constructor initializer, before anything is stored. The default
        /// branch is never taken because MemberValidation throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIdentOrNotNamed(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value) : this(MemberValidation(value) ? value : default, 0) { }

        /// <summary>
        /// Runs the same check, then keeps the source location by forwarding to the protected
        /// overload that takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIdentOrNotNamed(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

        /// <summary>
        /// This storing constructor does no checking. The int parameter only separates its
        /// signature from the checked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIdentOrNotNamed(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value, int __filler)
          : base(0)
        {
            global::System.GC.KeepAlive(InitToken);
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdIdentOrNotNamed(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value)
          : base(ref locationInfo, false)
        {
            global::System.GC.KeepAlive(InitToken);
            Value = value;
        }

        /// <summary>
        /// Creates a node without a child and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIdentOrNotNamed(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// NodeFactory uses this constructor to make an error node from raw text; Value stays at
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIdentOrNotNamed(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
          : base(text)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// NodeFactory uses this constructor to make an error node from a location. It passes true
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIdentOrNotNamed(ref Zenletia.Common.AST.LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected TdIdentOrNotNamed(Zenletia.Common.AST.PlainAtom node)
          : base(node)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => global::Miberia.T12Data.Sql.Ast.TdConstants.IdentOrNotNamed;

        /// <summary>
        /// Index 0 lets the Choice fill the slot with whichever alternative it holds. SlotCount is
        /// 1, so any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return Value.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion LanguageDefinition

        #region Construction

        /// <summary>
        /// Returns the node factory, which can be used to create new nodes or builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// When the argument's Kind is 0, the current Value is kept; any other Choice replaces it.
        /// The result comes from TdEmit and is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed Copy(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed result = global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateIdentOrNotNamed(value.Kind == 0 ? Value : value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to the Choice and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateIdentOrNotNamed(ctx.Apply(Value));

        [ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services => global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed, Builder>
        {
            protected override global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed(ref location);
            protected override global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed(text);
            public override Builder CreateBuilder(global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Delegates to the Choice so it records its own alternative. CreateObject reads it
            /// back with Choice.Read and passes it to the unchecked constructor.
            /// </summary>
            protected override void WriteChildren(global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Value.Serialize(ctx);
            }

            protected override global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed>
        {
            /// <summary>
            /// Plain value and builder for the same child. When valueBuilder is set, BuildImpl
            /// prefers its result and writes that result back into value.
            /// </summary>
            Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> value;
            Zenletia.Common.AST.ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> valueBuilder;
            public Builder(global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed origin = null)
              : base(origin)
            {
                if (!(origin is null))
                {
                    this.value = origin.Value;
                }
            }

            public override int TypeId => global::Miberia.T12Data.Sql.Ast.TdConstants.IdentOrNotNamed;
            /// <summary>
            /// Created on first access from the value stored at that moment. It is cached until
            /// Value is set again.
            /// </summary>
            public Zenletia.Common.AST.ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> ValueBuilder => (valueBuilder ?? (valueBuilder = base.CreateChoiceBuilder(value)));
            public Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.T12Data.Sql.Ast.TdNotNamed> Value
            {
                get => this.value;
                // Null inside the Choice is rejected only when there is no origin; with an origin
                // the setter accepts it. Clearing valueBuilder stops an old builder from
                // overriding the newly set value at build time. SetModified marks the builder as
                // changed.
                set
                {
                    if (Origin is null && value.Value is null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Value value can't be null.");
                    }
                    this.value = value;
                    SetModified();
                    valueBuilder = null;
                }
            }

            /// <summary>
            /// First resolves the child, building valueBuilder if it exists and storing the result
            /// in value. With an origin, the node is copied, and a Choice of Kind 0 keeps the
            /// origin's Value. Without an origin, TdEmit creates the node, and a missing value
            /// surfaces as the base class's missing-member exception.
            /// </summary>
            protected override global::Miberia.T12Data.Sql.Ast.TdIdentOrNotNamed BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(valueBuilder is object ? this.value = valueBuilder.Build() : this.value, CopyTrackerToken);
                }
                try
                {
                    return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.IdentOrNotNamed(valueBuilder is object ? this.value = valueBuilder.Build() : this.value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Construction
    }
}
