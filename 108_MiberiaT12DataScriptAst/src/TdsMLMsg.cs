/*
 * Represents a multi-load message as an immutable node with two required children, a
 * TdsMLMsgKeyword and a TdsLiteral value. They keep that order in the slots, the serializer and
 * the constructors. Validating constructors reject a null child before chaining to storing ones,
 * and error constructors make placeholder nodes with no children. Copy and Replace create new
 * nodes through TdsEmit, and Copy keeps any child whose argument is null. The Builder holds both
 * children directly, and when it has an origin it builds by copying that origin, so a null field
 * falls back to the origin's child.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLMsg : TdsCompound, IMLoadAst
    {
        /// <summary>
        /// First child: slot 0, and written and read first by the serializer.
        /// </summary>
        public readonly TdsMLMsgKeyword ExitKeyword;
        /// <summary>
        /// Second child: slot 1.
        /// </summary>
        public readonly TdsLiteral Value;
        
        public const string NodeName = "MLMsg";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723739030949L;
        /// <summary>
        /// The conditional always yields exitKeyword, because MemberValidation returns true or
        /// throws. It runs the null checks in the initializer, before the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLMsg(TdsMLMsgKeyword exitKeyword, TdsLiteral value) : 
                this((MemberValidation(exitKeyword, value) ? exitKeyword : null), value, 0)
        {
        }
        
        /// <summary>
        /// Reports only the first null member in order. If both children are null, the exception
        /// names ExitKeyword, not Value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsMLMsgKeyword exitKeyword, TdsLiteral value)
        {
            string memberName = null;
            if ((exitKeyword == null))
            {
                memberName = "ExitKeyword";
            }
            else if ((value == null))
            {
                memberName = "Value";
            }
            if ((memberName != null))
            {
                throw new System.ArgumentNullException(memberName, "TdsMLMsg must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores both children without checks. The int argument only selects this overload, and
        /// the serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLMsg(TdsMLMsgKeyword exitKeyword, TdsLiteral value, int __filler) : 
                base(0)
        {
            // Check structure not needed because it is verified by the factory.
            this.ExitKeyword = exitKeyword;
            this.Value = value;
        }

        /// <summary>
        /// Validates like the first constructor and also records the source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLMsg(TdsMLMsgKeyword exitKeyword, TdsLiteral value, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(exitKeyword, value) ? exitKeyword : null), value)
        {
        }
        
        /// <summary>
        /// Normal, non-error node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLMsg(ref LocationInfo locationInfo, TdsMLMsgKeyword exitKeyword, TdsLiteral value) : 
                base(ref locationInfo, false)
        {
            // Check structure not needed because it is verified by the factory.
            this.ExitKeyword = exitKeyword;
            this.Value = value;
        }
        
        /// <summary>
        /// This and the error-node constructors below leave both children null. NodeFactory uses
        /// the location and text forms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLMsg(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLMsg(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLMsg(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLMsg(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.MLMsg;
            }
        }
        
        /// <summary>
        /// Index 0 gives ExitKeyword and index 1 gives Value. Any other index throws, so SlotCount
        /// has to stay 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
             if ((index == 0))
            {
                return slot.Fill(this.ExitKeyword);
            }
             if ((index == 1))
            {
                return slot.Fill(this.Value);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Created on first use and reused after that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<TdsMLMsg, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null argument keeps this node's child. For example, Copy(value: lit) yields a node
        /// with this node's ExitKeyword and lit, so passing null cannot clear a child. The result
        /// is passed to TrackCopy with the tracker source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdsMLMsg Copy(TdsMLMsgKeyword exitKeyword = default(TdsMLMsgKeyword), TdsLiteral value = default(TdsLiteral), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            TdsMLMsg res = TdsEmit.Instance.CreateMLMsg(((exitKeyword == null) 
                            ? this.ExitKeyword : exitKeyword), ((value == null) 
                            ? this.Value : value));
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Each child goes through the replacer context in slot order, then both are rebuilt into a
        /// new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLMsg(ctx.Apply(this.ExitKeyword), ctx.Apply(this.Value));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsMLMsg, Builder>
        {
            
            protected override TdsMLMsg CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLMsg(ref location);
            }
            
            protected override TdsMLMsg CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLMsg(text);
            }
            
            /// <summary>
            /// Builders start from the node's current children.
            /// </summary>
            public override Builder CreateBuilder(TdsMLMsg node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLMsg>
        {
            public override System.Int64 Key
            {
                get
                {
                    return TdsMLMsg.uniqueKey;
                }
            }
            
            /// <summary>
            /// Order has to match CreateObject: the keyword first, then the value.
            /// </summary>
            protected override void WriteChildren(TdsMLMsg node, SerializerContext ctx)
            {
                ctx.Write<TdsMLMsgKeyword>(node.ExitKeyword);
                ctx.Write<TdsLiteral>(node.Value);
            }
            
            /// <summary>
            /// C# evaluates the arguments left to right, so the first Read yields the keyword and
            /// the second the value. Both are stored without validation.
            /// </summary>
            protected override TdsMLMsg CreateObject(SerializerContext ctx)
            {
                return new TdsMLMsg(((TdsMLMsgKeyword)(ctx.Read())), ((TdsLiteral)(ctx.Read())), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdsMLMsg>
        {
            
            /// <summary>
            /// Children are held as plain values. This builder offers no nested builders for them.
            /// </summary>
            private TdsMLMsgKeyword exitKeyword;
            private TdsLiteral value;
            
            /// <summary>
            /// With an origin, both fields start as its children.
            /// </summary>
            public Builder(TdsMLMsg origin= default(TdsMLMsg))
            : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.exitKeyword = origin.ExitKeyword;
                    this.value = origin.Value;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.MLMsg;
                }
            }
            
            public TdsMLMsgKeyword ExitKeyword
            {
                get
                {
                    return this.exitKeyword;
                }
                // Null is refused only when there is no origin. With an origin, a null is stored
                // and means the origin's child is kept, because Copy treats null as no change.
                set
                {
                    if (((this.Origin == null) 
                                && (value == null)))
                    {
                        throw new System.ArgumentNullException("value", "ExitKeyword value can\'t be null.");
                    }
                    this.exitKeyword = value;
                    SetModified();
                }
            }
            
            public TdsLiteral Value
            {
                get
                {
                    return this.value;
                }
                // Same null rule as ExitKeyword.
                set
                {
                    if (((this.Origin == null) 
                                && (value == null)))
                    {
                        throw new System.ArgumentNullException("value", "Value value can\'t be null.");
                    }
                    this.value = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, Copy fills any null field from the origin, and this path is not
            /// inside the try. Without an origin, TdsEmit.MLMsg builds from both fields, and an
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdsMLMsg BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.exitKeyword, this.value, this.CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLMsg(this.exitKeyword, this.value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
