/*
 * Node that pairs a keyword child, Text, with a literal child, Value. The internal constructors
 * run MemberValidation before delegating, while the protected ones assign children unchecked and
 * serve deserialization and error nodes. Slots, serialization and Replace all use the order Text
 * then Value. The builder can change only Value: with an origin node it produces a copy through
 * Copy, otherwise it asks TdsEmit for a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLText: TdsCompound, IMLoadAst
	{
		#region Constructors

		/// <summary>
		/// The conditional exists only so validation can run inside the constructor initializer.
		/// MemberValidation either returns true or throws, so text always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLText(TdsKeyword text, TdsLiteral value)
		: this((MemberValidation(text, value) ? text : default), value, 0) { }
    
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking Text before Value;
        /// if both are null, the reported name is Text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword text, TdsLiteral value)
        {
            string? memberName = 
                text == null ? "Text" :
                value == null ? "Value" :
                default;
            
            if (memberName != default)
            {
                throw new ArgumentNullException(
                          memberName,
                          "TdsFLText must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Assigns both children without any null check. __filler only selects this overload and is
        /// otherwise ignored; Serializer.CreateObject reaches it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TdsFLText(TdsKeyword text, TdsLiteral value, int __filler)
		:base(0)
        {
            this.Text = text;
            this.Value = value;
        }
        
        /// <summary>
        /// Runs the same validation as the unlocated internal constructor, then builds a non-error
        /// node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLText(TdsKeyword text, TdsLiteral value, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(text, value) ? text : default), value)
		{ }

        [ExcludeFromCodeCoverage]
        protected TdsFLText(ref LocationInfo locationInfo, TdsKeyword text, TdsLiteral value)
		:base(ref locationInfo, false)
        {
            this.Text = text;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsFLText(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this to make an error node from raw atoms; both
        /// children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLText(Sequence<PlainAtom> text)
        : base(text)
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsFLText(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected TdsFLText(PlainAtom node)
        : base(node)
        { }

		#endregion

		#region Children definitions
		
		public readonly TdsKeyword Text;
		public readonly TdsLiteral Value;
		
		#endregion

		#region Node definition and members
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.FLText;

		/// <summary>
		/// Index 0 is Text and 1 is Value, matching SlotCount of 2; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Text);
			if (index == 1) return slot.Fill(Value);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		public const string NodeName = "FLText";

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723738964766L;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLText, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLText, Builder>
		{
			protected override TdsFLText CreateErrorNode(ref LocationInfo location)
				=> new TdsFLText(ref location);

			protected override TdsFLText CreateErrorNode(Sequence<PlainAtom> text)
				=> new TdsFLText(text);

			public override Builder CreateBuilder(TdsFLText node)
				=> new Builder(node);
		}

		#region Copy
        
        /// <summary>
        /// Keeps Text and swaps in value only when it is non-null, so omitting it yields a copy
        /// with the same children. The new node comes from TdsEmit and is linked to this one by
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLText Copy(
            TdsLiteral value = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
			var n = TdsEmit.Instance.CreateFLText(Text, value ?? Value);
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdsEmit.Instance.CreateFLText(
                  ctx.Apply(Text),
                  ctx.Apply(Value));
        
		#endregion

		#region Serializer
		
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLText>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject: Text, then Value.
			/// </summary>
			protected override void WriteChildren(TdsFLText node, SerializerContext ctx)
			{
				ctx.Write(node.Text);
				ctx.Write(node.Value);
			}

			/// <summary>
			/// Goes through the __filler constructor, so deserialized children skip
			/// MemberValidation.
			/// </summary>
			protected override TdsFLText CreateObject(SerializerContext ctx)
				=> new TdsFLText
				   ((TdsKeyword)ctx.Read(),
				    (TdsLiteral)ctx.Read(),
				     0);
		}

		#endregion

		#region Expose BuilderFactory

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLText>
        {
            private TdsLiteral? value;

            public Builder(TdsFLText? origin = null)
            : base(origin)
            {
                if (origin is not null)
                {
                    this.value = origin.Value;
                }
            }

			public override int TypeId => TdsConstants.FLText;

            public TdsLiteral Value
            {
                get 
                    => this.value!;
                set
                {
                    // Null is refused only for a builder without an origin; with an origin, a null
                    // value makes Copy keep the origin's Value.
                    if (this.Origin is null && value is null) throw new ArgumentNullException(
                        nameof(value),
                        "Value value can't be null.");
                    this.value = value;
                    this.SetModified();
                }
            }

			/// <summary>
			/// Without an origin, the node is built from Value and the builder's comments. An
			/// ArgumentNullException for a missing member is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsFLText BuildImpl()
            {
                if (this.Origin is not null) 
                    return this.Origin.Copy(
                        value: this.value,
                        trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.FLText(
                            value: this.value!,
                            comments:this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                   throw GetMissingMemberException(exception);
                }
            }
        }
		#endregion

		#endregion
	}
}
