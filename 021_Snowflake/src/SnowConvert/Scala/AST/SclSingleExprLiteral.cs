/*
 * Defines the syntax-tree node for a single expression that is just a literal value, along with
 * its factory, copying, serialization, slot access, replacement and builder. It reports the
 * highest precedence and exposes the literal's text as its only name. Its builder holds the value
 * in a plain field instead of a builder member. That field may be set to null only when the
 * builder has an origin, and a null there means the build keeps the origin's literal.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// The debugger display shows the literal's own DebuggerDisplay text, without quotes.
    /// </summary>
    [DebuggerDisplay("{Value.DebuggerDisplay,nq}")]
    public class SclSingleExprLiteral : SclSingleExpr
    {
        
        /// <summary>
        /// Child slot accessor
        /// </summary>
        public readonly SclLiteralValue Value;
        
        /// <summary>
        /// Name of the node type
        /// </summary>
        public const string NodeName = "SingleExprLiteral";
        
        /// <summary>
        /// SclPrecedence.Max marks the node as binding as tightly as possible.
        /// </summary>
        internal override SclPrecedence Precedence => SclPrecedence.Max;

        /// <summary>
        /// Returns a one-element array holding the literal's Text.
        /// </summary>
        public override string[] GetNames()
        {
            return new[] { Value.Text };
        }
        
#region Factory
        
        /// <summary>
        /// Created on first access through the Factory property and reused on later accesses.
        /// </summary>
        private static Factory170 factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SclSingleExprLiteral, SclSingleExprLiteral.Builder> Factory => factory ?? (factory = new Factory170());
        
        [ExcludeFromCodeCoverage]
        private class Factory170 : Factory<SclSingleExprLiteral, Builder>
        {
            
            /// <summary>
            /// The location overload creates an error node with Value left null.
            /// </summary>
            protected override SclSingleExprLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SclSingleExprLiteral(ref location);
            }
            
            protected override SclSingleExprLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSingleExprLiteral(text);
            }
            
            public override Builder CreateBuilder(SclSingleExprLiteral node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Node class boilerplate (generated code)

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SingleExprLiteral;

#endregion

#region Copy infrastructure
        
        /// <summary>
        /// A null or omitted value keeps the current literal. The result is created through
        /// SclEmit.Instance and recorded with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprLiteral Copy(SclLiteralValue value = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SclSingleExprLiteral result = SclEmit.Instance.CreateSingleExprLiteral(value ?? (SclLiteralValue)this.Value);
            
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
#region Serialization infrastructure
        
        /// <summary>
        /// Returned as the serializer's Key to link stored data to this Serializer.
        /// </summary>
        private const long uniqueKey = 637673052086527891L;
        
        /// <summary>
        /// Class responsable of the serialization of nodes
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SclSingleExprLiteral> 
        {
            
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The single child is written here and read back in CreateObject as an
            /// SclLiteralValue.
            /// </summary>
            protected override void WriteChildren(SclSingleExprLiteral node, SerializerContext ctx)
            {
                
                ctx.Write(node.Value);
                
            }
            
            /// <summary>
            /// Goes through the filler-argument constructor, so a deserialized value is stored
            /// without the null check.
            /// </summary>
            protected override SclSingleExprLiteral CreateObject(SerializerContext ctx)
            {
                return new SclSingleExprLiteral(
                    
                    (SclLiteralValue)ctx.Read(),
                    0
                
                );
            }
        }
        #endregion

#region Constructors
        
        /// <summary>
        /// MemberValidation throws on null or returns true, so value is always the argument passed
        /// on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprLiteral(SclLiteralValue value)
            
            : this(MemberValidation(value) ? value : default, 0)
            
        {
            
        }
        
        /// <summary>
        /// A null value throws ArgumentNullException naming "Value". Otherwise the method returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclLiteralValue value)
        {
            string argumentNullPropertyName =
                
                value == null ? "Value" : null;
            if (!(argumentNullPropertyName is null))
            {
                throw new ArgumentNullException(argumentNullPropertyName, "SclSingleExprLiteral must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The __filler argument separates this unchecked storing constructor from the internal
        /// one-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprLiteral(
            
            SclLiteralValue value,
            int __filler)
            : base(0)
        {
            
            Value = value;
            
        }
        
        /// <summary>
        /// Validates, then stores the value through the location-aware constructor with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprLiteral(SclLiteralValue value, ref LocationInfo locationInfo)
            : this(ref locationInfo, 
                MemberValidation(value) ? value : default
            ) {}
        
        [ExcludeFromCodeCoverage]
        protected SclSingleExprLiteral(
            ref LocationInfo locationInfo,
            
                SclLiteralValue value
            )
            : base(ref locationInfo, false)
        {
            
            Value = value;
            
        }

        [ExcludeFromCodeCoverage]
        protected SclSingleExprLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprLiteral(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SclSingleExprLiteral(PlainAtom node)
            : base(node)
        {
        }
#endregion

#region Node getter
        
        /// <summary>
        /// Only index 0 is valid, and it returns Value. Every other index throws, in line with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            
            if (index == 0) return slot.Fill(
                
                Value
                
                );
            
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
#endregion

#region Replace infrastructure
        /// <summary>
        /// Passes the literal through ctx.Apply and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSingleExprLiteral(
                ctx.Apply(Value)
            
            );
        }
#endregion
#region Builder
        
        /// <summary>
        /// Represents a builder of the <see cref="SclSingleExprLiteral" /> type
        /// </summary> 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSingleExprLiteral>
        {
            /// <summary>
            /// Value backing member
            /// </summary>
            private SclLiteralValue value;
            
            /// <summary>
            /// Creates an instance of the <see cref="SclSingleExprLiteral.Builder" /> class
            /// </summary>
            /// <param name="origin">Copy origin node</param>
            public Builder(SclSingleExprLiteral origin = null) : base(origin)
            {
                // Copies the origin's literal into the plain field.
                if (!(origin is null))
                {
                    this.value = origin.Value;
                }
            }
            
            public override int TypeId
            {
                get { return SclConstants.SingleExprLiteral; }
            }
            
            /// <summary>
            /// Get or set the Value value
            /// </summary>
            public SclLiteralValue Value
            {
                get { return this.value; }
                set 
                {
                    // Null is allowed only when there is an origin. For example, a builder made
                    // from a node whose literal is L can set Value to null, and BuildImpl then
                    // calls Origin.Copy(null), which keeps L.
                    if (Origin is null && value is null)
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    this.value = value;
                    // Called after each assignment, so the builder records the change.
                    SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, the build copies it using the field value and CopyTrackerToken.
            /// Without one, it creates a node from the field, and a resulting ArgumentNullException
            /// becomes the exception from GetMissingMemberException.
            /// </summary>
            protected override SclSingleExprLiteral BuildImpl()
            {
                if (!(Origin is null))
                {
                    return Origin.Copy(
                        value
                        , CopyTrackerToken
                    );
                }
                
                try
                {
                    return SclEmit.Instance.SingleExprLiteral(
                        value
                        
                    );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
