/*
 * Wraps a table-valued function call as an insertion target in a one-child immutable node derived
 * from SqlInsertionTarget, which reports TSqlLanguageServices.Instance as its services. The
 * internal constructors reject a null call; the protected overloads store it as given for the
 * serializer, the error-node factory and subclasses. Every constructor reads InitToken, which the
 * static constructor copies from TSqlLanguageServices, so that class is initialized before any
 * node of this type exists. Copy delegates to the wrapped call's Copy. The nested Builder holds
 * the child as a value or a child builder until BuildImpl emits the node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    
    public class TSqlInsertionTargetTableValuedFunctionCall : SqlInsertionTarget
    {
        
        public readonly SqlTableValuedFunctionCall TableValued;
        
        public const string NodeName = "InsertionTargetTableValuedFunctionCall";

        /// <summary>
        /// Assigned once in the static constructor; each instance constructor reads it and discards
        /// the result.
        /// </summary>
        private static readonly Nil InitToken;
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723842506221L;
        
        /// <summary>
        /// MemberValidation runs in the initializer and either throws ArgumentNullException naming
        /// "TableValued" or returns true, so the conditional always passes tableValued on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlInsertionTargetTableValuedFunctionCall(SqlTableValuedFunctionCall tableValued) : 
                this(MemberValidation(tableValued) ? tableValued : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTableValuedFunctionCall tableValued)
        {
            string invalidMember = tableValued == null ? "TableValued" : null;
            if ((invalidMember != null))
            {
                throw new System.ArgumentNullException(invalidMember, "TSqlInsertionTargetTableValuedFunctionCall must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int filler only separates this non-validating overload from the validating one;
        /// Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlInsertionTargetTableValuedFunctionCall(SqlTableValuedFunctionCall tableValued, int __filler) : 
                base(0)
        {
            _ = TSqlInsertionTargetTableValuedFunctionCall.InitToken;
            this.TableValued = tableValued;
        }
        
        [ExcludeFromCodeCoverage]
        internal TSqlInsertionTargetTableValuedFunctionCall(SqlTableValuedFunctionCall tableValued, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(tableValued) ? tableValued : null)
        {
        }
        
        /// <summary>
        /// Stores the call along with location; base gets false as its error flag. The
        /// single-argument location constructor below passes true to make an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlInsertionTargetTableValuedFunctionCall(ref LocationInfo locationInfo, SqlTableValuedFunctionCall tableValued) : 
                base(ref locationInfo, false)
        {
            _ = TSqlInsertionTargetTableValuedFunctionCall.InitToken;
            this.TableValued = tableValued;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlInsertionTargetTableValuedFunctionCall(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = TSqlInsertionTargetTableValuedFunctionCall.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlInsertionTargetTableValuedFunctionCall(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = TSqlInsertionTargetTableValuedFunctionCall.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlInsertionTargetTableValuedFunctionCall(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = TSqlInsertionTargetTableValuedFunctionCall.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlInsertionTargetTableValuedFunctionCall(PlainAtom node) : 
                base(node)
        {
            _ = TSqlInsertionTargetTableValuedFunctionCall.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.InsertionTargetTableValuedFunctionCall;
            }
        }
        
        /// <summary>
        /// Index 0 is the only slot, matching SlotCount 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.TableValued);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlInsertionTargetTableValuedFunctionCall, Builder> Factory
        {
            get
            {
                return factory != null ? factory : (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The three optional arguments and the tracker source go to TableValued.Copy, and the
        /// copied call is wrapped in a new node through TSqlEmit. The same token source then tracks
        /// this wrapper's copy too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlInsertionTargetTableValuedFunctionCall Copy(SqlName name = null, 
                SqlArgumentList argumentList = null, Sequence<ISqlTableFactorOption> options = null, 
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlInsertionTargetTableValuedFunctionCall node = TSqlEmit.Instance.CreateInsertionTargetTableValuedFunctionCall(this.TableValued.Copy(name, 
                        argumentList, options, trackerTokenSource));
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the single child passes through the replacer context.
            return TSqlEmit.Instance.CreateInsertionTargetTableValuedFunctionCall(ctx.Apply(this.TableValued));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Because this is an explicit static constructor, it runs before the first instance is
        /// created. Reading TSqlLanguageServices.InitToken here makes that class's static
        /// initialization run first.
        /// </summary>
        static TSqlInsertionTargetTableValuedFunctionCall()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlInsertionTargetTableValuedFunctionCall, Builder>
        {
            
            protected override TSqlInsertionTargetTableValuedFunctionCall CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlInsertionTargetTableValuedFunctionCall(ref location);
            }
            
            protected override TSqlInsertionTargetTableValuedFunctionCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlInsertionTargetTableValuedFunctionCall(text);
            }
            
            public override Builder CreateBuilder(TSqlInsertionTargetTableValuedFunctionCall node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlInsertionTargetTableValuedFunctionCall>
        {
            
            public override long Key
            {
                get
                {
                    return TSqlInsertionTargetTableValuedFunctionCall.uniqueKey;
                }
            }
            
            /// <summary>
            /// One child is written. CreateObject reads it back with a single ctx.Read and calls
            /// the filler constructor, which bypasses MemberValidation.
            /// </summary>
            protected override void WriteChildren(TSqlInsertionTargetTableValuedFunctionCall node, SerializerContext ctx)
            {
                ctx.Write<SqlTableValuedFunctionCall>(node.TableValued);
            }
            
            protected override TSqlInsertionTargetTableValuedFunctionCall CreateObject(SerializerContext ctx)
            {
                return new TSqlInsertionTargetTableValuedFunctionCall(((SqlTableValuedFunctionCall)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlInsertionTargetTableValuedFunctionCall>
        {
            
            /// <summary>
            /// Holds the child either as a plain value, set through TableValued or the constructor,
            /// or as a child builder, set through SetTableValuedBuilder or GetTableValuedBuilder;
            /// BuildImpl resolves it with GetValue.
            /// </summary>
            private Member<SqlTableValuedFunctionCall> tableValued;
            
            public Builder(TSqlInsertionTargetTableValuedFunctionCall origin = null) : 
                    base(origin)
            {
                // With an origin, the child is copied in, so a builder seeded from an existing
                // node can build without further input.
                if ((origin != null))
                {
                    this.tableValued.Value = origin.TableValued;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.InsertionTargetTableValuedFunctionCall;
                }
            }
            
            public SqlTableValuedFunctionCall TableValued
            {
                get
                {
                    return this.tableValued.Value;
                }
                set
                {
                    // Null throws before reaching SetValue, whether or not the builder has an
                    // origin. SetValue also receives this builder.
                    this.tableValued.SetValue(value ?? throw new System.ArgumentNullException("value", 
                                "TableValued value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Accepts a factory for any subtype of SqlTableValuedFunctionCall and passes the field
            /// by reference, so GetBuilder can update the stored member in place. The parameterless
            /// overload below uses SqlTableValuedFunctionCall.Factory.
            /// </summary>
            public TBuilder GetTableValuedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : 
                    SqlTableValuedFunctionCall where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.tableValued);
            }
            
            public SqlTableValuedFunctionCall.Builder GetTableValuedBuilder()
            {
                return this.GetTableValuedBuilder<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall.Builder>(SqlTableValuedFunctionCall.Factory
                );
            }
            
            public void SetTableValuedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableValuedFunctionCall
            {
                this.tableValued.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy gets the member accessor, which returns a reference to the given builder's
            /// field, so access through the proxy reaches tableValued itself.
            /// </summary>
            public MemberProxy<SqlTableValuedFunctionCall> GetTableValuedSlot()
            {
                return CreateMemberProxy(this, member);
            }
            
            private ref Member<SqlTableValuedFunctionCall> member(TSqlInsertionTargetTableValuedFunctionCall.Builder builder)
            {
                return ref builder.tableValued;
            }
            
            /// <summary>
            /// There is no separate origin path: every build emits a new node from the resolved
            /// child. An ArgumentNullException raised meanwhile is rethrown as the exception
            /// GetMissingMemberException makes from it.
            /// </summary>
            protected override TSqlInsertionTargetTableValuedFunctionCall BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.InsertionTargetTableValuedFunctionCall(this.tableValued.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
