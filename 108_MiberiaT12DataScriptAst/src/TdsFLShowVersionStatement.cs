/*
 * Defines the syntax-tree node for a show-version statement, which holds a required Show keyword
 * and an optional version keyword. The internal constructors check that Show is not null before
 * storing the fields. The serializer and error-node paths use constructors that skip that check.
 * The children are exposed in a fixed order through GetSlot, and the nested Serializer writes and
 * reads them in that same order. Because both fields are readonly, Copy, Replace and the nested
 * Builder never change a node; they create new ones through TdsEmit.Instance.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    
    public class TdsFLShowVersionStatement : TdsStat, IFLoadAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ITdsScriptTopLevelStatement, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, Zenletia.Common.AST.ICompound, ITdsScriptStatement, SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptCompound, Zenletia.Common.AST.IStatement, ITdsCompound
    {
        /// <summary>
        /// Required child. The validating internal constructors throw ArgumentNullException when it
        /// is null.
        /// </summary>
        public readonly TdsKeyword Show;
        /// <summary>
        /// May be empty. GetSlot, WriteChildren, Copy and Replace pass it along as an Option, and
        /// only the Builder unwraps it.
        /// </summary>
        public readonly Option<TdsFLShowVersionKeywords> VersionKeyword;
        public const string NodeName = "FLShowVersionStatement";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static TdsFLShowVersionStatement.NodeFactory factory;
        /// <summary>
        /// Read only through Serializer.Key, which identifies the serializer delegate for this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723738961091L;
        
        
        /// <summary>
        /// Validation has to sit inside the constructor initializer, because that is the only place
        /// code can run before delegating to another constructor. MemberValidation either throws or
        /// returns true, so the null branch of the conditional is never reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsFLShowVersionStatement(TdsKeyword show, Option<TdsFLShowVersionKeywords> versionKeyword) : 
                this(TdsFLShowVersionStatement.MemberValidation(show) ? show : null, versionKeyword, 0)
        {
        }

        /// <summary>
        /// Returns true when Show is present. Otherwise it throws ArgumentNullException with "Show"
        /// as the parameter name. It returns a bool so the check can be used inside an expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsKeyword show)
        {
            var missingMember = ( show == null)  ? "Show" : null;
            if ((missingMember != null))
            {
                throw new System.ArgumentNullException(missingMember, "TdsFLShowVersionStatement must not contain null members."); 
            }
            return true;
        }

        /// <summary>
        /// Stores both children without validation. The int argument exists only to tell this
        /// overload apart from the validating one, and Serializer.CreateObject calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLShowVersionStatement(TdsKeyword show, Option<TdsFLShowVersionKeywords> versionKeyword, int __filler) : 
                
                base(0)
        {
            this.Show = show;
            this.VersionKeyword = versionKeyword;
        }

        /// <summary>
        /// Applies the same Show check as the first constructor, then forwards the source location
        /// to the base with the error flag false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsFLShowVersionStatement(TdsKeyword show, Option<TdsFLShowVersionKeywords> versionKeyword, ref LocationInfo locationInfo) : 
                this(ref locationInfo, TdsFLShowVersionStatement.MemberValidation(show) ? show : null, versionKeyword)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLShowVersionStatement(ref LocationInfo locationInfo, TdsKeyword show, Option<TdsFLShowVersionKeywords> versionKeyword) : 
                base(ref locationInfo, false)
        {
            this.Show = show;
            this.VersionKeyword = versionKeyword;
        }

        /// <summary>
        /// Leaves Show null, so a node created here has no keyword child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLShowVersionStatement(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text. No children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsFLShowVersionStatement(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node at a location: the base receives isError
        /// true and Show stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsFLShowVersionStatement(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsFLShowVersionStatement(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.FLShowVersionStatement;
            }
        }

        /// <summary>
        /// Index 0 fills the slot with Show. Index 1 lets the Option fill it, so an empty version
        /// keyword is handled inside Option.Fill. Any other index, for example 2, throws
        /// ArgumentException, which means the valid indices run from 0 to SlotCount - 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Show);
            }
            else
            {
                if ((index == 1))
                {
                    return this.VersionKeyword.Fill(ref slot);
                }
                else
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        /// <summary>
        /// Must equal the number of indices GetSlot accepts; here that is 0 and 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsFLShowVersionStatement, TdsFLShowVersionStatement.Builder>
        {
            protected override TdsFLShowVersionStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLShowVersionStatement(ref location);
            }
            
            protected override TdsFLShowVersionStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLShowVersionStatement(text);
            }
            
            public override TdsFLShowVersionStatement.Builder CreateBuilder(TdsFLShowVersionStatement node)
            {
                return new TdsFLShowVersionStatement.Builder(node);
            }
        }
        
        public static Factory<TdsFLShowVersionStatement, TdsFLShowVersionStatement.Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                if ((TdsFLShowVersionStatement.factory == null))
                {
                    TdsFLShowVersionStatement.factory = new TdsFLShowVersionStatement.NodeFactory();
                }
                return TdsFLShowVersionStatement.factory;
            }
        }
        
        /// <summary>
        /// Emits a new node that reuses the same Show keyword. The nullable wrapper lets a null
        /// argument mean "keep the current version keyword". Any supplied Option, including an
        /// empty one, replaces the current keyword. TrackCopy then links the new node to the
        /// tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new TdsFLShowVersionStatement Copy(Option<TdsFLShowVersionKeywords>? versionKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = TdsEmit.Instance.CreateFLShowVersionStatement(Show, versionKeyword.HasValue?versionKeyword.Value: VersionKeyword);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }
        
        /// <summary>
        /// Passes both children through the replacer context and emits a fresh node from the
        /// results, leaving this node untouched.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLShowVersionStatement(ctx.Apply(Show), ctx.Apply(VersionKeyword));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLShowVersionStatement>
        {
            public override long Key
            {
                get
                {
                    return TdsFLShowVersionStatement.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Show first and the version keyword second. CreateObject reads them back in
            /// exactly this order, so the two methods must always change together.
            /// </summary>
            protected override void WriteChildren(TdsFLShowVersionStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Show);
                node.VersionKeyword.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds the node through the overload that skips MemberValidation.
            /// </summary>
            protected override TdsFLShowVersionStatement CreateObject(SerializerContext ctx)
            {
                var Show = ((TdsKeyword)(ctx.Read()));
                var VersionKeyword = Zenletia.Common.AST.Option<TdsFLShowVersionKeywords>.Read(ctx);
                return new TdsFLShowVersionStatement(Show, VersionKeyword, 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdsFLShowVersionStatement>
        {
            /// <summary>
            /// Holds the unwrapped version keyword. The constructor copies it from the origin only
            /// when the origin's Option has a value.
            /// </summary>
            private TdsFLShowVersionKeywords versionKeyword;
            
            public Builder(TdsFLShowVersionStatement origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    if (origin.VersionKeyword.HasValue)
                    {
                        this.versionKeyword = origin.VersionKeyword.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.FLShowVersionStatement;
                }
            }
            
            /// <summary>
            /// The setter calls SetModified so the builder records that the keyword was changed.
            /// </summary>
            public TdsFLShowVersionKeywords VersionKeyword
            {
                get
                {
                    return this.versionKeyword;
                }
                set
                {
                    this.versionKeyword = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// If there is an origin, the builder copies it, keeping the origin's Show keyword and
            /// substituting the stored version keyword. If there is no origin, TdsEmit builds a new
            /// statement from the version keyword and the builder's comments. Any
            /// ArgumentNullException from that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdsFLShowVersionStatement BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.versionKeyword, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdsEmit.Instance.FLShowVersionStatement(this.versionKeyword, this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
