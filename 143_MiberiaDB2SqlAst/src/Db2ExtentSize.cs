/*
 * Represents the DB2 tablespace EXTENTSIZE option as a syntax tree node whose children are the
 * EXTENTSIZE keyword, a page-count expression and an optional size-kind keyword. The checked
 * constructors require the keyword and the expression to be non-null. The size kind is held as an
 * Option that may be empty, and it is filled, copied, replaced and serialized through Option's own
 * methods. Copy and Replace rebuild the node through Db2Emit, and the nested serializer writes and
 * reads the three children in slot order. The Builder edits the page count, either as a value or
 * through a nested builder, along with the size kind, then rebuilds through Copy or Db2Emit.
 */
#nullable enable

using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ExtentSize : Db2TablespaceBodyOption
    {
        public readonly Db2Keyword EXTENTSIZE;
        public readonly SqlExpr NumberOfPages;
        /// <summary>
        /// May be empty, and MemberValidation does not check it.
        /// </summary>
        public readonly Option<Db2SizeKindKeyword> SizeKind;
        public new const string NodeName = "ExtentSize";
        
        private static NodeFactory? factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723740776859L;
                
        /// <summary>
        /// Validation runs in the initializer before any field is set. The conditional always
        /// yields eXTENTSIZE, because MemberValidation either returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ExtentSize(Db2Keyword eXTENTSIZE, SqlExpr numberOfPages, Option<Db2SizeKindKeyword> sizeKind)
            :this((MemberValidation(eXTENTSIZE, numberOfPages) ? eXTENTSIZE : default), numberOfPages, sizeKind, 0) {
	        
	    }
	    
        /// <summary>
        /// Checks only EXTENTSIZE and then NumberOfPages, naming the first null one. SizeKind is
        /// left out because an empty Option is allowed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    private static bool MemberValidation(Db2Keyword eXTENTSIZE, SqlExpr numberOfPages) { 
	        string? name = 
	            eXTENTSIZE is null ? nameof(EXTENTSIZE) :
	            numberOfPages is null ? nameof(NumberOfPages) :
	            null;
	        if (name != null) {
	        	throw new global::System.ArgumentNullException(name, $"{nameof(Db2ExtentSize)} must not contain null members.");
	         }
	        return true;
	    }
	    /// <summary>
	    /// The __filler argument only separates this unchecked overload from the internal one.
	    /// CreateObject uses it so deserialized nodes skip validation.
	    /// </summary>
	    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    protected Db2ExtentSize(Db2Keyword eXTENTSIZE, SqlExpr numberOfPages, Option<Db2SizeKindKeyword> sizeKind, int __filler) : base (0) {
	            EXTENTSIZE = eXTENTSIZE;
                NumberOfPages = numberOfPages;
                SizeKind = sizeKind;
	    }

        /// <summary>
        /// Same validation as the first constructor, but it keeps the source location and passes
        /// false as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ExtentSize(Db2Keyword eXTENTSIZE, SqlExpr numberOfPages, Option<Db2SizeKindKeyword> sizeKind, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(eXTENTSIZE, numberOfPages) ? eXTENTSIZE : default), numberOfPages, sizeKind) {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2ExtentSize(ref LocationInfo locationInfo, Db2Keyword eXTENTSIZE, SqlExpr numberOfPages, Option<Db2SizeKindKeyword> sizeKind)
            : base(ref locationInfo, false) {
                EXTENTSIZE = eXTENTSIZE;
                NumberOfPages = numberOfPages;
                SizeKind = sizeKind;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2ExtentSize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2ExtentSize(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Passes true as the error flag and leaves all children unset. NodeFactory uses it for
        /// error nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2ExtentSize(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2ExtentSize(PlainAtom node) : base(node) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return Db2Constants.@ExtentSize;
            }
        }
        
        /// <summary>
        /// Slot 2 is filled by the Option itself, which handles the empty case. Indexes outside 0
        /// to 2 throw.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(EXTENTSIZE);
                case 1:
                    return slot.Fill(NumberOfPages);
                case 2:
                    return SizeKind.Fill(ref slot);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Counts the SizeKind slot even when the Option is empty.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<Db2ExtentSize, Db2ExtentSize.Builder> Factory {
            get {
                return factory ??= new NodeFactory();
            }
        }
                
        /// <summary>
        /// A null numberOfPages or null sizeKind keeps the current value, and EXTENTSIZE is always
        /// reused. Passing a sizeKind whose Option is itself empty clears the size kind instead of
        /// keeping it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ExtentSize Copy(SqlExpr? numberOfPages = default, Option<Db2SizeKindKeyword>? sizeKind = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
            var ret = Db2Emit.Instance.CreateExtentSize(EXTENTSIZE, numberOfPages ?? NumberOfPages, sizeKind == default ? SizeKind : sizeKind.Value);
            ret.TrackCopy(this, trackerTokenSource);
            return ret;
        }
        
        /// <summary>
        /// Each child, including the Option, is passed through the context and the node is rebuilt
        /// from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
             return Db2Emit.Instance.CreateExtentSize(ctx.Apply(EXTENTSIZE), ctx.Apply(NumberOfPages), ctx.Apply(SizeKind));
        }


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<Db2ExtentSize, Builder> {
            protected override Db2ExtentSize CreateErrorNode(ref LocationInfo location) 
                   => new Db2ExtentSize(ref location);

            protected override Db2ExtentSize CreateErrorNode(Sequence<PlainAtom> text)
                   => new Db2ExtentSize(text);

               public override Builder CreateBuilder(Db2ExtentSize node) =>
                    new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, which lets MEF composition discover it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2ExtentSize> {
        
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
        
            /// <summary>
            /// SizeKind serializes itself, and CreateObject reads it back with Option.Read. The
            /// order must stay keyword, pages, size kind on both sides.
            /// </summary>
            protected override void WriteChildren(Db2ExtentSize node, SerializerContext ctx) {
                ctx.Write(node.EXTENTSIZE);
                ctx.Write(node.NumberOfPages);
                node.SizeKind.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unchecked constructor, so no null check runs on the values read.
            /// </summary>
            protected override Db2ExtentSize CreateObject(SerializerContext ctx) {
                return new Db2ExtentSize((Db2Keyword)ctx.Read()!, (SqlExpr)ctx.Read()!, Option<Db2SizeKindKeyword>.Read(ctx), 0);
            }
                
        }



        /// <summary>
        /// Holds the page count as a Member, which can carry either a node or a nested builder. The
        /// size kind is a nullable value that stays null when the origin had none.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2ExtentSize> {
                
            Member<SqlExpr> numberOfPages;
            Db2SizeKindKeyword? sizeKind;
        
            /// <summary>
            /// Copies the origin's page count, and copies its size kind only when the Option has a
            /// value.
            /// </summary>
            public Builder(Db2ExtentSize? origin = default)
            : base(origin) {
                if (origin is not null) {
                    this.numberOfPages.Value = origin.NumberOfPages;
                    if (origin.SizeKind.HasValue) {
                        this.sizeKind = origin.SizeKind.Value;
                    }
                }
            }
        
            public override int TypeId {
                get {
                    return Db2Constants.@ExtentSize;
                }
            }
        
            public SqlExpr NumberOfPages {
                get {
                    return this.numberOfPages.Value;
                }
                // Null is rejected here at assignment, not later at build time. SetValue also
                // receives this builder.
                set {
                        this.numberOfPages.SetValue(value ?? throw new global::System.ArgumentNullException("value", "NumberOfPages value can't be null.")
                    		, this);
                }
            }
            /// <summary>
            /// Lets the page count be edited through a nested builder of a chosen SqlExpr subtype.
            /// The field is reached by reference, so the result is stored in this builder.
            /// </summary>
            public TBuilder GetNumberOfPagesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            	where TNode : SqlExpr
            	where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                    return GetBuilder(factory, ref this.numberOfPages);
            }
            
            /// <summary>
            /// Puts a nested builder in the page-count member in place of a fixed value.
            /// </summary>
            public void SetNumberOfPagesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr {
                this.numberOfPages.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Exposes the page-count field through a proxy that reaches it by reference.
            /// </summary>
            public MemberProxy<SqlExpr> GetNumberOfPagesSlot() {
                return CreateMemberProxy(this, x => ref x.numberOfPages);
            }
            
            public Db2SizeKindKeyword? SizeKind {
                get {
                    return this.sizeKind;
                }
                set {
                        this.sizeKind = value;
                        SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, Copy receives the current page count and size kind, so EXTENTSIZE
            /// comes from the origin. Without an origin, Db2Emit builds the node with the collected
            /// Comments, and an ArgumentNullException from it is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override Db2ExtentSize BuildImpl() {
                    if (Origin is not null) {
                        return Origin.Copy(numberOfPages: this.numberOfPages.GetValue(), sizeKind: sizeKind, trackerTokenSource: CopyTrackerToken);
                    }
                    try {
                        return Db2Emit.Instance.ExtentSize(numberOfPages.GetValue(), sizeKind, Comments);
                    } catch (global::System.ArgumentNullException exception) {
                        throw GetMissingMemberException(exception);
                    }
            }
        }
            
    }
}
