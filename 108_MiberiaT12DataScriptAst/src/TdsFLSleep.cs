/*
 * Defines the syntax-tree node for a fast-load sleep statement, which wraps exactly one
 * TdsCommonSleep child. The internal constructors reject a null child before storing it. The
 * serializer and error-node paths use constructors that skip that check. GetSlot exposes the child
 * at index 0, and the nested Serializer writes and reads it. Copy, Replace and the nested Builder
 * all produce new nodes through TdsEmit.Instance instead of changing an existing one.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    
    [Category("Fast Load")]
    [GrammarElement("SLEEP")]
    public class TdsFLSleep : TdsStat, IFLoadAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ITdsScriptTopLevelStatement, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, Zenletia.Common.AST.ICompound, ITdsScriptStatement, SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptCompound, Zenletia.Common.AST.IStatement, ITdsCompound
    {
        /// <summary>
        /// The only child. The validating internal constructors refuse a null value.
        /// </summary>
        public readonly TdsCommonSleep Sleep;
        public const string NodeName = "FLSleep";
        /// <summary>
        /// Built the first time Factory is read, then shared.
        /// </summary>
        private static TdsFLSleep.NodeFactory factory;
        private const long uniqueKey = 639276723738962565L;
        
        
        /// <summary>
        /// MemberValidation runs inside the initializer so the check happens before delegating. It
        /// throws on null, so the conditional's null branch is never used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsFLSleep(TdsCommonSleep sleep) : 
                this(TdsFLSleep.MemberValidation(sleep) ? sleep : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with "Sleep" as the parameter name when the child is
        /// missing; otherwise returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsCommonSleep sleep)
        {
            var missingMember = ( sleep == null)  ? "Sleep" : null;
            if ((missingMember != null))
            {
                throw new System.ArgumentNullException(missingMember, "TdsFLSleep must not contain null members."); 
            }
            return true;
        }

        /// <summary>
        /// Stores the child unchecked. The int parameter only selects this overload, and
        /// Serializer.CreateObject passes 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLSleep(TdsCommonSleep sleep, int __filler) : 
                
                base(0)
        {
            this.Sleep = sleep;
        }

        /// <summary>
        /// Performs the same null check as the single-argument constructor, but also keeps the
        /// source location and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsFLSleep(TdsCommonSleep sleep, ref LocationInfo locationInfo) : 
                this(ref locationInfo, TdsFLSleep.MemberValidation(sleep) ? sleep : null)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLSleep(ref LocationInfo locationInfo, TdsCommonSleep sleep) : 
                base(ref locationInfo, false)
        {
            this.Sleep = sleep;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLSleep(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes built from raw text, with no child set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsFLSleep(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes at a location. Sleep is left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsFLSleep(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLSleep(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.FLSleep;
            }
        }

        /// <summary>
        /// Only index 0 is valid and yields the sleep child. Index 1 or any other value throws
        /// ArgumentException, which matches SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Sleep);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsFLSleep, TdsFLSleep.Builder>
        {
            protected override TdsFLSleep CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLSleep(ref location);
            }
            
            protected override TdsFLSleep CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLSleep(text);
            }
            
            public override TdsFLSleep.Builder CreateBuilder(TdsFLSleep node)
            {
                return new TdsFLSleep.Builder(node);
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory lazily on first access and returns the same instance afterwards.
        /// </summary>
        public static Factory<TdsFLSleep, TdsFLSleep.Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                if ((TdsFLSleep.factory == null))
                {
                    TdsFLSleep.factory = new TdsFLSleep.NodeFactory();
                }
                return TdsFLSleep.factory;
            }
        }
        
        /// <summary>
        /// First copies the inner sleep, passing minutes and the tracker token source to
        /// Sleep.Copy, and then wraps the result in a new node. What a null minutes argument means
        /// is decided by TdsCommonSleep.Copy. TrackCopy records the outer copy as well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new TdsFLSleep Copy(TdsLiteralExpr minutes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = TdsEmit.Instance.CreateFLSleep(Sleep.Copy(minutes, trackerTokenSource));
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }
        
        /// <summary>
        /// Applies the replacer to the child and emits a new statement around whatever the replacer
        /// returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLSleep(ctx.Apply(Sleep));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLSleep>
        {
            public override long Key
            {
                get
                {
                    return TdsFLSleep.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes only the sleep child. CreateObject must read the same single value.
            /// </summary>
            protected override void WriteChildren(TdsFLSleep node, SerializerContext ctx)
            {
                ctx.Write(node.Sleep);
            }

            /// <summary>
            /// Casts the read value to TdsCommonSleep and builds the node through the overload that
            /// skips MemberValidation.
            /// </summary>
            protected override TdsFLSleep CreateObject(SerializerContext ctx)
            {
                var Sleep = ((TdsCommonSleep)(ctx.Read()));
                return new TdsFLSleep(Sleep, 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdsFLSleep>
        {
            /// <summary>
            /// Can hold either a finished sleep node or a nested builder: Sleep sets the first, and
            /// SetSleepBuilder sets the second.
            /// </summary>
            Member<TdsCommonSleep> sleep;
            
            /// <summary>
            /// When the builder starts from an existing node, the member is seeded with that node's
            /// sleep, so BuildImpl works without setting it again.
            /// </summary>
            public Builder(TdsFLSleep origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.sleep.Value = origin.Sleep;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.FLSleep;
                }
            }
            
            public TdsCommonSleep Sleep
            {
                get
                {
                    return this.sleep.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException before SetValue is called. SetValue
                    // also receives the builder itself.
                    this.sleep.SetValue(value ?? throw new System.ArgumentNullException("value", "Sleep value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a builder for the sleep child through the base GetBuilder. The member is
            /// passed by reference, so GetBuilder can update the field itself.
            /// </summary>
            public TBuilder GetSleepBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TdsCommonSleep
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.sleep);
            }
            
            /// <summary>
            /// Replaces the member's content with a nested builder whose node type derives from
            /// TdsCommonSleep.
            /// </summary>
            public void SetSleepBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : TdsCommonSleep
            {
                this.sleep.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's sleep field
            /// rather than a copy of its value.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdsCommonSleep> GetSleepSlot()
            {
                return CreateMemberProxy<TdsFLSleep.Builder, TdsCommonSleep>(this, x => ref x.sleep);
            }
            
            /// <summary>
            /// Always emits a new node from the member, even when the builder started from an
            /// origin. An ArgumentNullException raised during emission is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdsFLSleep BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.FLSleep(this.sleep.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
