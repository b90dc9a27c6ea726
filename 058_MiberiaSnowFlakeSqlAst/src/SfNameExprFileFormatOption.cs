/*
 * Models a file format option whose content is one name-expression value, stored in Value and
 * exposed as the node's only slot. Internal constructors reject a null Value before chaining,
 * while the protected int-tagged overload skips the check and is the one the Serializer uses. Copy
 * delegates to Value.Copy so callers can override parts of the value, and the Builder holds Value
 * as a tracked member, set directly or through a nested builder, before BuildImpl emits the node
 * through SfEmit.Instance.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfNameExprFileFormatOption : SfFileFormatOption
    {
        new public const string NodeName = "NameExprFileFormatOption";
        public readonly SqlNameExprValue Value;
        

        /// <summary>
        /// MemberValidation runs inside the initializer because no statement may precede the
        /// chained call; it throws on null or returns true, passing value through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNameExprFileFormatOption(SqlNameExprValue value)
            : this (MemberValidation(value) ? value
                : (SqlNameExprValue)null
                , 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming Value for a null argument; otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameExprValue value)
        {
            string argName = null;
            if (value == null) argName = "Value";
            if (argName != null) throw new ArgumentNullException(argName, "SfNameExprFileFormatOption must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// The int parameter only distinguishes this unchecked overload from the validating one
        /// that takes the same value parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfNameExprFileFormatOption(SqlNameExprValue value, int __filler)
            : base (0)
        {
            this.Value = value;
        }
        /// <summary>
        /// Validates like the plain constructor, then chains to the overload that records the
        /// source location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNameExprFileFormatOption(SqlNameExprValue value, ref LocationInfo locationInfo)
            : this (ref locationInfo
                , MemberValidation(value) ? value
                : (SqlNameExprValue)null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfNameExprFileFormatOption(ref LocationInfo locationInfo, SqlNameExprValue value)
            : base (ref locationInfo, false)
        {
            this.Value = value;
        }
        [ExcludeFromCodeCoverage]
        protected SfNameExprFileFormatOption(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfNameExprFileFormatOption(Sequence<PlainAtom> text)
            : base (text)
        {
        }
        
        /// <summary>
        /// Error node for a location: isError is true and Value stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfNameExprFileFormatOption(ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfNameExprFileFormatOption(PlainAtom node)
            : base (node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.NameExprFileFormatOption; } }

        /// <summary>
        /// Index 0 returns the value; any other index throws, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Value);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// Created lazily on first access and reused from the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfNameExprFileFormatOption, SfNameExprFileFormatOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory949());
            }
        }
        /// <summary>
        /// Forwards name, equal, value and the tracker source to Value.Copy, wraps the copied value
        /// in a new node through SfEmit.Instance, then links this node to the copy through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNameExprFileFormatOption Copy(SqlName name = null, bool? equal = null, Option<SqlExpr>? value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfNameExprFileFormatOption obj = SfEmit.Instance.CreateNameExprFileFormatOption(this.Value.Copy(name, equal, value, trackerTokenSource));
            ((Compound)this).TrackCopy((Compound)obj, trackerTokenSource);
            return obj;
        }
        [ExcludeFromCodeCoverage]
        private class Factory949 : Factory<SfNameExprFileFormatOption, SfNameExprFileFormatOption.Builder>
        {
            protected override SfNameExprFileFormatOption CreateErrorNode(ref LocationInfo location)
            {
                return new SfNameExprFileFormatOption(ref location);
            }
            protected override SfNameExprFileFormatOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfNameExprFileFormatOption(text);
            }
            public override SfNameExprFileFormatOption.Builder CreateBuilder(SfNameExprFileFormatOption node)
            {
                return new SfNameExprFileFormatOption.Builder(node);
            }
        }
        private static Factory949 factory;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren writes one child and
        /// CreateObject reads one back, so their count and order must match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfNameExprFileFormatOption>
        {
            public override Int64 Key
            {
                get { return SfNameExprFileFormatOption.uniqueKey; }
            }
            protected override void WriteChildren(SfNameExprFileFormatOption node, SerializerContext ctx)
            {
                ctx.Write<SqlNameExprValue>(node.Value);
            }
                        
            protected override SfNameExprFileFormatOption CreateObject(SerializerContext ctx)
            {
    
                return new SfNameExprFileFormatOption((SqlNameExprValue)ctx.Read(), 0);
            }
        }
        private const Int64 uniqueKey = 637795730219230876L;
        
        /// <summary>
        /// Rebuilds the node around the value after the replacer context has applied to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateNameExprFileFormatOption(ctx.Apply<SqlNameExprValue>(this.Value));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<SfNameExprFileFormatOption>
        {
            /// <summary>
            /// Seeds the value member from the origin, so a builder made from a node starts out
            /// holding that node's Value.
            /// </summary>
            public Builder(SfNameExprFileFormatOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }
            public override Int32 TypeId => SfConstants.NameExprFileFormatOption;

            private Member<SqlNameExprValue> value;
            public SqlNameExprValue Value
            {
                get { return this.value.Value; }
                // Rejects null, so clearing Value through this setter throws
                // ArgumentNullException.
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }

            /// <summary>
            /// Obtains a nested builder for the value member from the given factory through the
            /// base builder's GetBuilder, storing it against the same member.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameExprValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameExprValue, TNode, TBuilder>(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameExprValue
            {
                this.value.SetBuilder((IAstBuilder<SqlNameExprValue>)builder, this);
            }

            /// <summary>
            /// Returns a proxy over the value member, reached through a ref-returning lambda so the
            /// proxy acts on the builder's own field.
            /// </summary>
            public MemberProxy<SqlNameExprValue> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<SfNameExprFileFormatOption.Builder, SqlNameExprValue>(this, (SfNameExprFileFormatOption.Builder s) => ref s.value);
            }

            /// <summary>
            /// Unlike the keyword-type builders, there is no shortcut through the origin: the node
            /// is always emitted from the current value member, so changes made after seeding are
            /// kept; an ArgumentNullException here is rethrown via GetMissingMemberException.
            /// </summary>
            protected override SfNameExprFileFormatOption BuildImpl()
            {
                try
                {
                    return SfEmit.Instance.NameExprFileFormatOption(this.value.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
