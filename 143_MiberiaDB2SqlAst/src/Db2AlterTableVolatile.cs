/*
 * Immutable ALTER TABLE action node that wraps a single required volatile-option child. The
 * internal constructors reject a null child and then chain to protected constructors that assign
 * it. The error and raw-text constructors leave the child null. GetSlot and SlotCount expose the
 * one child for traversal, and the serializer writes and reads it. Copy differs from a plain
 * member swap: it takes two flags and forwards them to the child's own Copy. The nested Builder
 * holds the child as a value or as a child builder, and it always emits a new node.
 */
using Zenletia.Common;
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class Db2AlterTableVolatile :  SqlAlterTableAction, IDb2Ast
    {
        public readonly Db2VolatileOption Value;

        public const string NodeName = "AlterTableVolatile";

        /// <summary>
        /// MemberValidation throws on null or returns true, so default is never chosen here; the
        /// call only runs validation before the filler constructor.
        /// </summary>
        internal Db2AlterTableVolatile( Db2VolatileOption value) : 
				this (MemberValidation( value) ? value : default, 0)
        {	
        }
        private static bool MemberValidation( Db2VolatileOption value)
        {
            {
                // There is only one member to check, so a null child always produces an exception
                // naming Value.
                string __tmpStr = value == null ? "Value" : null;
                if (__tmpStr != null)
                    throw new ArgumentNullException(__tmpStr, string.Format("Db2AlterTableVolatile must not contain null members."));
            }
            return true;
        }
        /// <summary>
        /// The unvalidated filler constructor, which the serializer uses to rebuild nodes from a
        /// stream.
        /// </summary>
        protected Db2AlterTableVolatile( Db2VolatileOption value, int __filler) : base( 0)
        {
            // Touching InitToken ensures the static fields are initialized before the instance is
            // complete.
            _ = InitToken;
            Value = value;
        }

        internal Db2AlterTableVolatile ( Db2VolatileOption value, ref  LocationInfo locationInfo) :
				this (ref locationInfo, MemberValidation(value) ? value : default)
        {	
        }
        /// <summary>
        /// Located non-error constructor; passing false marks this as a normal node.
        /// </summary>
        protected Db2AlterTableVolatile ( ref  LocationInfo locationInfo,  Db2VolatileOption value) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Value = value;
        }

        protected Db2AlterTableVolatile(ref  LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        internal protected Db2AlterTableVolatile( Sequence<PlainAtom> text) : base( text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// This located form always passes true as the error flag, so it yields an error node whose
        /// Value is null.
        /// </summary>
        internal protected Db2AlterTableVolatile(ref  LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        protected Db2AlterTableVolatile(PlainAtom node) :
            base(node)
        {
            _ = InitToken;
        }

        protected override int AstType  =>  Db2Constants.AlterTableVolatile;
        /// <summary>
        /// There is a single slot, so only index 0 is valid, and it returns Value; any other index
        /// throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount  =>  1;
        private class NodeFactory : Factory<Db2AlterTableVolatile, Builder>
        {
            protected override Db2AlterTableVolatile CreateErrorNode(ref  LocationInfo location)
            {
                return new Db2AlterTableVolatile(ref location);
            }
            protected override Db2AlterTableVolatile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableVolatile(text);
            }
            public override Builder CreateBuilder(Db2AlterTableVolatile node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// The NodeFactory instance is created on first access and then reused.
        /// </summary>
        public static  Factory<Db2AlterTableVolatile, Builder> Factory =>  factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The not and cARDINALITY flags, plus the token source, go to Value.Copy, so the new node
        /// always gets a copied child, even when both flags are left null. The token source is also
        /// passed to TrackCopy for the outer node.
        /// </summary>
        public  Db2AlterTableVolatile Copy( bool? not = default, bool? cARDINALITY = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2AlterTableVolatile result =
                global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateAlterTableVolatile(
                    Value.Copy(not, cARDINALITY, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replace passes the child through the replacer context before rebuilding, so a
        /// replacement can substitute it.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateAlterTableVolatile(ctx.Apply(Value));
        public override  LanguageServices Services  =>  Db2LanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterTableVolatile>
        {
            public override long Key  =>  Db2AlterTableVolatile.uniqueKey;
            protected override void WriteChildren(Db2AlterTableVolatile node, SerializerContext ctx)
            {
                // Only the single child is written, and CreateObject reads back exactly one
                // object.
                ctx.Write(node.Value);
            }
            protected override Db2AlterTableVolatile CreateObject(SerializerContext ctx)
            {
                // The cast assumes the next object in the stream is the volatile option. The
                // filler constructor skips null validation.
                return new Db2AlterTableVolatile((Db2VolatileOption)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<Db2AlterTableVolatile>
        {

            /// <summary>
            /// A builder made from an existing node starts from that node's child, so an unchanged
            /// child passes into the new node.
            /// </summary>
            public Builder(Db2AlterTableVolatile origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => Db2Constants.AlterTableVolatile;
            private BaseBuilder.Member<Db2VolatileOption> value;
            public Db2VolatileOption Value
            {
                get => value.Value;
                set
                {
                    // set as new value even if current == null
                    // if a builder exists, it has priority over value
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", string.Format("Value value can't be null.")), this);
                }
            }
            /// <summary>
            /// Gets a child builder for Value from the given factory and stores it in the slot. At
            /// build time its result is preferred over the plain value.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2VolatileOption where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<Db2VolatileOption, TNode, TBuilder>(factory, ref value);
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2VolatileOption => value.SetBuilder(builder, this);
            /// <summary>
            /// Returns a proxy that reads and writes the Value slot by reference.
            /// </summary>
            public MemberProxy<Db2VolatileOption> GetValueSlot() =>
                CreateMemberProxy<Builder, Db2VolatileOption>(this, (Builder builder) => ref builder.value);

            /// <summary>
            /// There is no Origin branch, so even a builder made from an existing node emits a
            /// brand-new node through Db2Emit; Copy and CopyTrackerToken are not used here.
            /// </summary>
            protected override Db2AlterTableVolatile BuildImpl()
            {
                try
                {
                    // A built child builder wins over the stored value. An ArgumentNullException
                    // here, for example from a child that was never set, is rethrown as the
                    // exception from GetMissingMemberException.
                    return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.AlterTableVolatile(value.Builder?.Build() ?? value.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Key that identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723740018708L;
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
    }
}
