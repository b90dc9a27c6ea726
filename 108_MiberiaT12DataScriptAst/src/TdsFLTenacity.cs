/*
 * Defines the syntax-tree node for a fast-load tenacity statement, with a single TdsCommonTenacity
 * child. The internal constructors reject a missing child through MemberValidation before storing
 * it, while the serializer and error-node paths use constructors that do not validate. The child
 * is the only slot, at index 0, and the nested Serializer writes and reads it. Copy, Replace and
 * the nested Builder always create new nodes through TdsEmit.Instance rather than altering this
 * one.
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
    [GrammarElement("TENACITY")]
    public class TdsFLTenacity : TdsStat, IFLoadAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ITdsScriptTopLevelStatement, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, Zenletia.Common.AST.ICompound, ITdsScriptStatement, SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptCompound, Zenletia.Common.AST.IStatement, ITdsCompound
    {
        /// <summary>
        /// The single child. The validating internal constructors throw when it is null.
        /// </summary>
        public readonly TdsCommonTenacity Tenacity;
        public const string NodeName = "FLTenacity";
        /// <summary>
        /// Assigned when Factory is first read and returned unchanged after that.
        /// </summary>
        private static TdsFLTenacity.NodeFactory factory;
        private const long uniqueKey = 639276723738963663L;
        
        
        /// <summary>
        /// Validation is placed in the constructor initializer because it must run before
        /// delegating. MemberValidation throws rather than returning false, so the null branch of
        /// the conditional is unreachable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsFLTenacity(TdsCommonTenacity tenacity) : 
                this(TdsFLTenacity.MemberValidation(tenacity) ? tenacity : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming "Tenacity" when the child is null; otherwise returns
        /// true, so it can be used inside an expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsCommonTenacity tenacity)
        {
            var missingMember = ( tenacity == null)  ? "Tenacity" : null;
            if ((missingMember != null))
            {
                throw new System.ArgumentNullException(missingMember, "TdsFLTenacity must not contain null members."); 
            }
            return true;
        }

        /// <summary>
        /// Assigns the child without any check. The int parameter only distinguishes this overload,
        /// and Serializer.CreateObject passes 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLTenacity(TdsCommonTenacity tenacity, int __filler) : 
                
                base(0)
        {
            this.Tenacity = tenacity;
        }

        /// <summary>
        /// Checks the child, then keeps the source location by passing isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsFLTenacity(TdsCommonTenacity tenacity, ref LocationInfo locationInfo) : 
                this(ref locationInfo, TdsFLTenacity.MemberValidation(tenacity) ? tenacity : null)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLTenacity(ref LocationInfo locationInfo, TdsCommonTenacity tenacity) : 
                base(ref locationInfo, false)
        {
            this.Tenacity = tenacity;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLTenacity(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory's error-node path for raw text. Tenacity stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsFLTenacity(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// NodeFactory's error-node path for a location: the base receives isError true and no
        /// child is stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsFLTenacity(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLTenacity(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.FLTenacity;
            }
        }

        /// <summary>
        /// Index 0 returns the tenacity child. Every other index, for example 1, throws
        /// ArgumentException, which keeps GetSlot in step with SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Tenacity);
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
        private class NodeFactory : Factory<TdsFLTenacity, TdsFLTenacity.Builder>
        {
            protected override TdsFLTenacity CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLTenacity(ref location);
            }
            
            protected override TdsFLTenacity CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLTenacity(text);
            }
            
            public override TdsFLTenacity.Builder CreateBuilder(TdsFLTenacity node)
            {
                return new TdsFLTenacity.Builder(node);
            }
        }
        
        /// <summary>
        /// Lazily instantiates the NodeFactory on the first read and reuses it on later reads.
        /// </summary>
        public static Factory<TdsFLTenacity, TdsFLTenacity.Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                if ((TdsFLTenacity.factory == null))
                {
                    TdsFLTenacity.factory = new TdsFLTenacity.NodeFactory();
                }
                return TdsFLTenacity.factory;
            }
        }
        
        /// <summary>
        /// Calls Tenacity.Copy with hours and the tracker token source, so the inner node is copied
        /// before being wrapped in a new statement. How a null hours value is treated is up to
        /// TdsCommonTenacity.Copy. TrackCopy then records the outer copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new TdsFLTenacity Copy(TdsLiteralExpr hours = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = TdsEmit.Instance.CreateFLTenacity(Tenacity.Copy(hours, trackerTokenSource));
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }
        
        /// <summary>
        /// Runs the replacer on the child and emits a new statement from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLTenacity(ctx.Apply(Tenacity));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLTenacity>
        {
            public override long Key
            {
                get
                {
                    return TdsFLTenacity.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes just the tenacity child. CreateObject reads back exactly one value, so the
            /// two must match.
            /// </summary>
            protected override void WriteChildren(TdsFLTenacity node, SerializerContext ctx)
            {
                ctx.Write(node.Tenacity);
            }

            /// <summary>
            /// Casts the single read value to TdsCommonTenacity and builds the node through the
            /// overload that skips MemberValidation.
            /// </summary>
            protected override TdsFLTenacity CreateObject(SerializerContext ctx)
            {
                var Tenacity = ((TdsCommonTenacity)(ctx.Read()));
                return new TdsFLTenacity(Tenacity, 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdsFLTenacity>
        {
            /// <summary>
            /// Can hold either a finished tenacity node, set through Tenacity, or a nested builder,
            /// set through SetTenacityBuilder.
            /// </summary>
            Member<TdsCommonTenacity> tenacity;
            
            /// <summary>
            /// When an origin is given, the member is seeded with the origin's child, so building
            /// works without setting it again.
            /// </summary>
            public Builder(TdsFLTenacity origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.tenacity.Value = origin.Tenacity;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.FLTenacity;
                }
            }
            
            public TdsCommonTenacity Tenacity
            {
                get
                {
                    return this.tenacity.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException before storing. The builder itself
                    // is passed to SetValue.
                    this.tenacity.SetValue(value ?? throw new System.ArgumentNullException("value", "Tenacity value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets a builder for the child from the base GetBuilder, which receives the field by
            /// reference and can therefore update it in place.
            /// </summary>
            public TBuilder GetTenacityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TdsCommonTenacity
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.tenacity);
            }
            
            /// <summary>
            /// Stores a nested builder whose node type derives from TdsCommonTenacity in place of a
            /// finished node.
            /// </summary>
            public void SetTenacityBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : TdsCommonTenacity
            {
                this.tenacity.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's tenacity field
            /// directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdsCommonTenacity> GetTenacitySlot()
            {
                return CreateMemberProxy<TdsFLTenacity.Builder, TdsCommonTenacity>(this, x => ref x.tenacity);
            }
            
            /// <summary>
            /// Always emits a fresh node from the member, whether or not there is an origin. An
            /// ArgumentNullException from emission is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdsFLTenacity BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.FLTenacity(this.tenacity.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
