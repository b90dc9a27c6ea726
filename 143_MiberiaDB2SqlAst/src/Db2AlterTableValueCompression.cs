/*
 * Immutable ALTER TABLE action node with two required children: an activate/deactivate keyword and
 * a value-compression node. The internal constructors validate both children and then chain to
 * protected constructors that assign the fields. The error and raw-text constructors leave both
 * fields null. GetSlot and SlotCount expose the children by index for generic traversal, and the
 * serializer writes and reads them in that same order. Copy and Replace rebuild through Db2Emit,
 * and the nested Builder holds mutable member state that BuildImpl turns into a node.
 */
using Zenletia.Common;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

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
    public class Db2AlterTableValueCompression :  SqlAlterTableAction, IDb2Ast
    {
        public readonly Db2ActivateDeactivateKeyword Keyword;
        public readonly Db2ValueCompression Value;

        public const string NodeName = "AlterTableValueCompression";

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary never actually picks
        /// default; it only forces validation to run before delegating to the unvalidated filler
        /// constructor.
        /// </summary>
        internal Db2AlterTableValueCompression( Db2ActivateDeactivateKeyword keyword,  Db2ValueCompression value) : 
				this (MemberValidation( keyword,  value) ? keyword : default,  value, 0)
        {	
        }
        private static bool MemberValidation( Db2ActivateDeactivateKeyword keyword,  Db2ValueCompression value)
        {
            {
                // Only the first null member is reported, with Keyword checked before Value; if
                // both are null, the exception names Keyword.
                string __tmpStr = keyword == null ? "Keyword" : value == null ? "Value" : null;
                if (__tmpStr != null)
                    throw new ArgumentNullException(__tmpStr, string.Format("Db2AlterTableValueCompression must not contain null members."));
            }
            return true;
        }
        /// <summary>
        /// The int parameter only tells this unvalidated constructor apart from the internal one.
        /// The serializer uses this constructor to rebuild nodes without running MemberValidation.
        /// </summary>
        protected Db2AlterTableValueCompression( Db2ActivateDeactivateKeyword keyword,  Db2ValueCompression value, int __filler) : base( 0)
        {
            // Reading the static InitToken ensures the class's static fields, which come from
            // Db2LanguageServices, are initialized before the instance is finished.
            _ = InitToken;
            Keyword = keyword;
            Value = value;
        }

        internal Db2AlterTableValueCompression ( Db2ActivateDeactivateKeyword keyword,  Db2ValueCompression value, ref  LocationInfo locationInfo) :
				this (ref locationInfo, MemberValidation(keyword, value) ? keyword : default, value)
        {	
        }
        /// <summary>
        /// Passes false as the error flag, so the node is a normal located node and not an error
        /// placeholder.
        /// </summary>
        protected Db2AlterTableValueCompression ( ref  LocationInfo locationInfo,  Db2ActivateDeactivateKeyword keyword,  Db2ValueCompression value) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Keyword = keyword;
            Value = value;
        }

        /// <summary>
        /// Error and raw-text constructors assign no members, so Keyword and Value stay null on
        /// such nodes.
        /// </summary>
        protected Db2AlterTableValueCompression(ref  LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        internal protected Db2AlterTableValueCompression( Sequence<PlainAtom> text) : base( text)
        {
            _ = InitToken;
        }
        internal protected Db2AlterTableValueCompression(ref  LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        protected Db2AlterTableValueCompression(PlainAtom node) :
            base(node)
        {
            _ = InitToken;
        }

        protected override int AstType  =>  Db2Constants.AlterTableValueCompression;
        /// <summary>
        /// Index 0 is Keyword and index 1 is Value. This order must agree with SlotCount and with
        /// the serializer's write order, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(Keyword);
                case 1:return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount  =>  2;
        private class NodeFactory : Factory<Db2AlterTableValueCompression, Builder>
        {
            protected override Db2AlterTableValueCompression CreateErrorNode(ref  LocationInfo location)
            {
                return new Db2AlterTableValueCompression(ref location);
            }
            protected override Db2AlterTableValueCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableValueCompression(text);
            }
            public override Builder CreateBuilder(Db2AlterTableValueCompression node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        public static  Factory<Db2AlterTableValueCompression, Builder> Factory =>  factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. For example, Copy(value: v) keeps Keyword and
        /// swaps in v, and Copy() with no arguments duplicates the node. The result and the token
        /// source are then passed to TrackCopy.
        /// </summary>
        public  Db2AlterTableValueCompression Copy( Db2ActivateDeactivateKeyword keyword = null,  Db2ValueCompression value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2AlterTableValueCompression result =
                global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateAlterTableValueCompression(keyword == null ? Keyword : keyword, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is first passed through the replacer context, so a replacement pass can
        /// substitute either child before the node is rebuilt.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateAlterTableValueCompression(ctx.Apply(Keyword), ctx.Apply(Value));
        public override  LanguageServices Services  =>  Db2LanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterTableValueCompression>
        {
            public override long Key  =>  Db2AlterTableValueCompression.uniqueKey;
            /// <summary>
            /// Keyword is written before Value, and CreateObject depends on reading them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(Db2AlterTableValueCompression node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Value);
            }
            protected override Db2AlterTableValueCompression CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds the two children in write order. This path
                // uses the filler constructor, so it does no null validation.
                return new Db2AlterTableValueCompression((Db2ActivateDeactivateKeyword)ctx.Read(), (Db2ValueCompression)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<Db2AlterTableValueCompression>
        {

            /// <summary>
            /// A builder made from an existing node starts with that node's members, so any member
            /// left untouched carries over into the Copy call in BuildImpl.
            /// </summary>
            public Builder(Db2AlterTableValueCompression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => Db2Constants.AlterTableValueCompression;
            private Db2ActivateDeactivateKeyword keyword;
            public Db2ActivateDeactivateKeyword Keyword
            {
                get => keyword;

                set
                {
                    // if this is from existing node, accept nulls
                    if (Origin == null && value == null) throw new ArgumentNullException("value", string.Format("Keyword value can't be null."));
                    keyword = value;
                    // Marks the builder as changed after a direct assignment.
                    SetModified();
                }
            }
            private BaseBuilder.Member<Db2ValueCompression> value;
            public Db2ValueCompression Value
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
            /// Gets a child builder for Value from the given factory and keeps it in the member
            /// slot. At build time the built child takes precedence over a plain value.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2ValueCompression where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<Db2ValueCompression, TNode, TBuilder>(factory, ref value);
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2ValueCompression => value.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the Value slot by reference through a proxy, so callers can read or replace
            /// it without knowing this Builder type.
            /// </summary>
            public MemberProxy<Db2ValueCompression> GetValueSlot() =>
                CreateMemberProxy<Builder, Db2ValueCompression>(this, (Builder builder) => ref builder.value);

            protected override Db2AlterTableValueCompression BuildImpl()
            {
                // Origin path: Copy treats null as "keep". For example, if Keyword was set to null
                // on a builder made from a node, the origin's Keyword is reused.
                if (Origin != null)
                {
                    // If a child builder is present, its built node wins over the stored Value.
                    return Origin.Copy(keyword, value.Builder?.Build() ?? value.Value, CopyTrackerToken);
                }
                try
                {
                    // Fresh path: any ArgumentNullException raised while emitting, such as one
                    // caused by an unset member, is rethrown as the exception from
                    // GetMissingMemberException.
                    return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.AlterTableValueCompression(keyword, value.Builder?.Build() ?? value.Value);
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
        private const long uniqueKey = 639276723740017471L;
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
    }
}
