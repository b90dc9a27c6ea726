/*
 * Holds a name-colon-value property assignment as an immutable tree node with three children: a
 * property name, the colon punctuator and a value expression. The internal constructors check all
 * three children for null before storing them. The protected constructors store whatever they are
 * given; deserialization and error nodes use them. The nested Serializer writes and reads the
 * children in one fixed order, and Copy and Replace rebuild the node through JSEmit.Instance. The
 * nested Builder collects changed members and, on build, either copies its origin node or emits a
 * new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSNameValuePropertyAssignment : JSPropertyAssignment
    {
        #region Node members
        public readonly JSPropertyName PropertyName;
        public readonly JSPunctuator Colon;
        public readonly JSExpr Value;
        public const string NodeName = "NameValuePropertyAssignment";
        private static NodeFactory factory;
        private const long uniqueKey = 635931956089165245L;

        /// <summary>
        /// MemberValidation runs inside the constructor chain and either throws or returns true.
        /// The ternary therefore always passes propertyName through, and the __filler overload only
        /// receives checked members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSNameValuePropertyAssignment(JSPropertyName propertyName, JSPunctuator colon, JSExpr value)
		    : this(MemberValidation(propertyName, colon, value)? propertyName: null, colon, value, 0)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSPropertyName propertyName, JSPunctuator colon, JSExpr value)
		{
			// Checks the members in declaration order and reports only the first null one as the
			// ArgumentNullException's parameter name. For example, a null colon together with a
			// null value gives "Colon".
			var message =
                propertyName == null? "PropertyName":
                colon == null? "Colon":
                value == null? "Value":
				null;
				if (message != null)
					throw new ArgumentNullException(message, "JSNameValuePropertyAssignment must not contain null members.");

			return true;
		}
		
		/// <summary>
		/// Stores the members without any check; the trailing int only gives this overload a
		/// signature distinct from the internal three-argument constructor. Serializer.CreateObject
		/// calls it directly, so deserialized nodes skip MemberValidation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected JSNameValuePropertyAssignment(JSPropertyName propertyName, JSPunctuator colon, JSExpr value, int __filler)
			: base(0)
		{
			PropertyName = propertyName;
			Colon = colon;
			Value = value;
		}
		
		/// <summary>
		/// Follows the same validation path as the plain internal constructor, but also passes the
		/// source location on through the ref LocationInfo overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal JSNameValuePropertyAssignment(JSPropertyName propertyName, JSPunctuator colon, JSExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(propertyName, colon, value)? propertyName: null, colon, value)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected JSNameValuePropertyAssignment(ref LocationInfo locationInfo, JSPropertyName propertyName, JSPunctuator colon, JSExpr value)
			: base(ref locationInfo, false)
		{
			PropertyName = propertyName;
			Colon = colon;
			Value = value;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
		protected JSNameValuePropertyAssignment(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text; none of the three members is assigned, so they stay
		/// null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal JSNameValuePropertyAssignment(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: the base receives isError true, and PropertyName, Colon and
		/// Value stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal JSNameValuePropertyAssignment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected JSNameValuePropertyAssignment(PlainAtom node)
			: base(node)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.NameValuePropertyAssignment;		
		
		/// <summary>
		/// Exposes the children by position: 0 is the property name, 1 the colon and 2 the value.
		/// Any other index throws ArgumentException, which keeps this method consistent with
		/// SlotCount of 3.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.PropertyName);
				case 1: return slot.Fill(this.Colon);
				case 2: return slot.Fill(this.Value);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;	
		
		/// <summary>
		/// The factory is created on first access and then reused from the static field; new hides
		/// the base class's Factory member.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<JSNameValuePropertyAssignment, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion
        #region Node factory
		/// <summary>
		/// Supplies error nodes from either a location or raw text, and wraps an existing node in a
		/// Builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSNameValuePropertyAssignment, Builder>
        {
            protected override JSNameValuePropertyAssignment CreateErrorNode(ref LocationInfo location)
            {
                return new JSNameValuePropertyAssignment(ref location);
            }
            
			protected override JSNameValuePropertyAssignment CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSNameValuePropertyAssignment(text);
			}

			public override Builder CreateBuilder(JSNameValuePropertyAssignment node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization support
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSNameValuePropertyAssignment>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are read back by position, so this write order must stay the same as the
            /// read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(JSNameValuePropertyAssignment node, SerializerContext ctx)
            {
                ctx.Write<JSPropertyName>(node.PropertyName);
                ctx.Write<JSPunctuator>(node.Colon);
                ctx.Write<JSExpr>(node.Value);
            }

            protected override JSNameValuePropertyAssignment CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked __filler constructor, so members read from the context are
                // stored without the null checks.
                var result = new JSNameValuePropertyAssignment(
                    (JSPropertyName)ctx.Read(),
                    (JSPunctuator)ctx.Read(),
                    (JSExpr)ctx.Read(),
                    0 // __filler
                    );
                return result;
            }
        }
        #endregion
        #region Copy
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public JSNameValuePropertyAssignment Copy(JSPropertyName propertyName = null, JSExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = JSEmit.Instance.CreateNameValuePropertyAssignment(propertyName == null? this.PropertyName: propertyName, this.Colon, value ?? this.Value);
			TrackCopy(result, trackerTokenSource);
		    return result;	
		}

		/// <summary>
		/// Runs each child through ctx.Apply and emits a new node from the results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)=>
		  JSEmit.Instance.CreateNameValuePropertyAssignment(ctx.Apply<JSPropertyName>(PropertyName), ctx.Apply<JSPunctuator>(Colon), ctx.Apply<JSExpr>(Value));
        #endregion		
		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSNameValuePropertyAssignment>
		{
			/// <summary>
			/// propertyName is a plain field, while value is a Member slot that can also hold a
			/// nested builder for the expression.
			/// </summary>
			private JSPropertyName propertyName ;
			private BaseBuilder.Member<JSExpr> value ;
            public Builder(JSNameValuePropertyAssignment origin = null) : base(origin)
			{
				// With an origin, the fields start from its members, so building without changes
				// produces a copy of the origin.
				if (origin != null)
				{
					propertyName = origin.PropertyName;
					value.Value = origin.Value;
				}
			}
			
			public override int TypeId => JSConstants.NameValuePropertyAssignment;
			
			public JSPropertyName PropertyName
			{
				get => propertyName;
				set
				{
					// Null is rejected only when there is no origin; with an origin, a null name
					// falls back to the origin's name in Copy.
					if ((object)this.Origin == null && (object)value == null) throw new ArgumentNullException(nameof(value), "PropertyName value can't be null.");
					propertyName = value;
					this.SetModified();
				}
			}
            
            public JSExpr Value
			{
				get => value.Value;
				// Unlike PropertyName, Value rejects null even when an origin exists.
				set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref value);			        
			}
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
			{
				value.SetBuilder(builder, this);
			}
		    public MemberProxy<JSExpr> GetValueSlot()
		    {
		        // The static lambda returns a ref to the value field, so the proxy reads and
		        // writes this builder's slot itself.
		        return CreateMemberProxy<Builder, JSExpr>(this, static builder => ref builder.value);
		    }
		    
			/// <summary>
			/// With an origin, the result is Origin.Copy of the collected members. Otherwise a new
			/// node carrying Comments is emitted, and an ArgumentNullException is rethrown as the
			/// exception GetMissingMemberException returns.
			/// </summary>
			protected override JSNameValuePropertyAssignment BuildImpl()
		    {
				if (Origin != null)
					return Origin.Copy(propertyName, value.GetValue(), CopyTrackerToken);
				else
				{
					try
					{
						return JSEmit.Instance.NameValuePropertyAssignment(propertyName, value.GetValue(), Comments);
					}
					catch (ArgumentNullException ane)
					{
						throw GetMissingMemberException(ane);
					}
				}
		    }
		}
		#endregion
    }
}
